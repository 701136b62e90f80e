// The player's eyes and finger: looks at the keys under the ball down the tower and swipes the tower
// so the ball falls through a gap onto a safe key (or, when asked, onto a fail key).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Player
{
	// 'P' pass through gaps, 'F' aim for a fail key, ' ' leave the tower alone
	public static char want = ' ';

	// 360 degrees of tower per 480 pixels of swipe (PlatformControl's rotateSpeed on a 480 wide screen)
	const float DegreesPerPixel = 360f / 480f;

	static int phase;
	static float target, mouseX, lastAngle;
	static GameObject tower, touch;
	static bool risky;
	static (float, float, char) settled;

	public static float Delta (float from, float to)
	{
		float d = (to - from) % 360;
		return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
	}

	// The game scene's tower and touch area, looked up again after a scene load.
	static bool Found ()
	{
		if (tower == null) {
			tower = GameObject.Find("Tower");
			touch = GameObject.Find("TouchArea");
		}
		return tower != null;
	}

	// The level's platforms still standing at or below height maxY, top first.
	public static List<Transform> Platforms (float maxY = float.MaxValue)
	{
		List<Transform> list = new List<Transform>();
		Found();
		Transform t = tower.transform;
		for (int i = 0; i < t.childCount; i++) {
			Transform p = t.GetChild(i);
			if (p.gameObject.activeSelf && p.position.y <= maxY && p.GetComponentInChildren<BoxCollider>() != null) list.Add(p);
		}
		return list.OrderByDescending(p => p.position.y).ToList();
	}

	// Each platform's keys as (angle from the ball, kind: 'N', 'F' or 'S'), top platform first.
	static List<List<(float angle, char kind)>> Keys (List<Transform> platforms)
	{
		List<List<(float, char)>> all = new List<List<(float, char)>>();
		foreach (Transform p in platforms) {
			List<(float, char)> keys = new List<(float, char)>();
			foreach (BoxCollider key in p.GetComponentsInChildren<BoxCollider>()) {
				Vector3 w = key.transform.position;
				if (key.enabled) keys.Add(((float)(Math.Atan2(w.x, -w.z) * 180 / Math.PI), key.tag[0]));
			}
			all.Add(keys);
		}
		return all;
	}

	// How far (in degrees) the nearest key of the kind, or of any kind for ' ', is from the ball once
	// the tower has turned by delta degrees. A key is hit within about 19.6 degrees of the ball.
	static float Nearest (List<(float angle, char kind)> keys, float delta, char kind = ' ')
	{
		float near = 180;
		foreach ((float angle, char k) in keys)
			if (kind == ' ' || k == kind) near = Math.Min(near, Math.Abs(Delta(delta, angle)));
		return near;
	}

	// The turn that drops the ball through the most gaps in a row onto a key that is safe, smallest
	// turn first; or, when a death is wanted, the nearest fail key. With no safe way down, the one
	// passing fail keys furthest off.
	static float? Plan (List<Transform> below)
	{
		var keys = Keys(below);
		float? best = null;
		float bestScore = float.MinValue;
		for (float d = -180; d < 180; d += 3) {
			float score;
			if (want == 'F' && Nearest(keys[0], d, 'F') < 8) {
				score = -Math.Abs(d);
			} else if (Nearest(keys[0], d) >= 24) {
				// through the gap, then on down until a key surely stops the ball
				int gaps = 1;
				while (gaps < keys.Count && Nearest(keys[gaps], d) >= 16 && Nearest(keys[gaps], d, 'F') >= 24) gaps++;
				float fail = gaps < keys.Count ? Nearest(keys[gaps], d, 'F') : 180;
				score = (fail >= 24 ? 0 : -100000 + 1000 * fail) + (want == 'F' ? -1000 : 1000) * gaps - Math.Abs(d);
			} else {
				continue;
			}
			if (score > bestScore) {
				bestScore = score;
				best = d;
			}
		}
		risky = bestScore < -50000;
		return best;
	}

	// Called before each frame.
	public static void Frame ()
	{
		if (!Found()) return;
		float angle = tower.transform.localEulerAngles.y;
		bool turning = Math.Abs(Delta(lastAngle, angle)) > 0.1f;
		lastAngle = angle;
		if (phase > 0 && !GameController.IsGameActive) {
			Lift();
		} else if (phase == 0) {
			if (want == ' ' || !GameController.IsGameActive || turning) return;
			// only while the ball is clear above the keys: rising, or high enough to finish the turn
			float above = Ball.Instance.transform.position.y - PlatformManager.GetCurrPlatformPos().y - 3.5f;
			if (above < 1 || above < 8 && Ball.Instance.GetComponent<Rigidbody>().velocity.y < 0) return;
			// nothing has moved since the last look: no new plan
			var now = (PlatformManager.GetCurrPlatformPos().y, angle, want);
			if (now == settled) return;
			float? d = Plan(Platforms(now.y + 0.1f));
			if (d == null || Math.Abs(d.Value) < 2) {
				settled = now;
				return;
			}
			if (risky && want == 'P') Console.WriteLine("*   (no way down here misses every fail key)");
			target = angle + d.Value;
			mouseX = 240;
			Host.SetMouse(new Vector3(mouseX, 300, 0), true);
			touch.SendMessage("OnPress", true);
			phase = 1;
		} else if (phase == 1) {
			float rest = Delta(angle, target);
			if (Math.Abs(rest) < 0.5f) {
				phase = 2;
			} else {
				Drag(Math.Clamp(-rest / DegreesPerPixel, -60, 60));
			}
		} else if (phase < 6) {
			// the finger rests before lifting, so the tower keeps no spin
			Drag(0);
			phase++;
		} else {
			Lift();
		}
	}

	static void Lift ()
	{
		Host.SetMouse(new Vector3(mouseX + 1, 300, 0), false);
		touch.SendMessage("OnPress", false);
		phase = 0;
	}

	static void Drag (float dx)
	{
		mouseX += dx;
		Host.SetMouse(new Vector3(mouseX, 300, 0), true);
		touch.SendMessage("OnDrag", new Vector2(dx, 0));
	}
}
