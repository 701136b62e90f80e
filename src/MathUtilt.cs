/*
 * Static helpers: the signed angle between two directions around an axis, a rotation of a vector
 * about Y by radians, and resizing a sprite so its longer side equals a given size.
 */
using System;
using UnityEngine;

public class MathUtilt : MonoBehaviour
{
    public static float AngleRelativeAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        // Removes each direction's part along the axis, so the angle is measured in the plane
        // perpendicular to it.
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);
        float angle = Vector3.Angle(dirA, dirB);
        // The sign follows A×B against the axis; e.g. A=x, B=z, axis=y gives a cross of −y, so the
        // result is −90.
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }
    public static Vector3 RotateAroundYAxis(Vector3 dir, float angle)
    {
        Matrix4x4 matrix = Matrix4x4.identity;
        // Math.Sin takes radians; e.g. (1,0,0) at π/2 becomes (0,0,1).
        float sin = (float)Math.Sin(angle);
        float cos = (float)Math.Cos(angle);

        matrix.m00 = cos; matrix.m02 = -sin;
        matrix.m20 = sin; matrix.m22 = cos;

        Vector3 retVector = matrix.MultiplyVector(dir);
        return retVector;
    }
    public static void MakeSpritePerfect(UISprite sprite, int size)
    {
        sprite.MakePixelPerfect();

        int width = sprite.width;
        int height = sprite.height;

        int maxSize = width > height ? width : height;

        // Example: a 200×100 native sprite with size 50 gives a ratio of 0.25 and ends at 50×25.
        float sizeRatio = size * 1.0f / maxSize;

        sprite.width = (int)(width * sizeRatio);
        sprite.height = (int)(height * sizeRatio);
    }
}
