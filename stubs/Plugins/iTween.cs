// Stand-in: a working replacement for the iTween tweening plugin, written from the game's calls.
// A tween is a component on its target; it runs over game time and removes itself when done.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInQuad, easeOutExpo, easeInBounce }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate, RotateBy, Fade, Punch, Value }

	Kind kind;
	Hashtable args;
	float time, delay, runTime;
	EaseType ease;
	LoopType loop;
	bool isLocal, orientToPath, begun, targetRead;
	string onComplete, onUpdate;
	GameObject onCompleteTarget;
	Vector3 start, end;
	bool[] mask;
	Vector3[] path;
	Quaternion startRotation;
	float fStart, fEnd;

	static GameObject cameraFade;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy, false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, true); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, false).ease = EaseType.linear; }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

	/// <summary>A full-screen overlay (a GUITexture, transparent at first) that the camera fades use.</summary>
	public static GameObject CameraFadeAdd(Texture2D texture)
	{
		if (!cameraFade)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			GUITexture overlay = cameraFade.AddComponent<GUITexture>();
			overlay.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			overlay.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		}
		cameraFade.GetComponent<GUITexture>().texture = texture;
		return cameraFade;
	}

	public static void CameraFadeTo(float amount, float time)
	{
		if (cameraFade) Launch(cameraFade, Hash("a", amount, "time", time), Kind.Fade, false);
	}

	public static void CameraFadeFrom(float amount, float time)
	{
		if (cameraFade) Launch(cameraFade, Hash("a", amount, "time", time), Kind.Fade, true);
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.Contains("time") ? F(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? F(args["delay"]) : 0f;
		t.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		t.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		t.orientToPath = args.Contains("orienttopath") && (bool)args["orienttopath"];
		t.onComplete = args["oncomplete"] as string;
		t.onCompleteTarget = args["oncompletetarget"] as GameObject;
		t.onUpdate = args["onupdate"] as string;
		if (from) t.SwapFrom();
		return t;
	}

	static float F(object o) { return System.Convert.ToSingle(o); }

	// The given values: a whole vector under one key, or single axes under "x", "y", "z".
	void ReadTarget()
	{
		targetRead = true;
		mask = new bool[3];
		end = Vector3.zero;
		string whole = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : kind == Kind.Rotate ? "rotation" : "amount";
		if (args[whole] is Vector3)
		{
			end = (Vector3)args[whole];
			mask[0] = mask[1] = mask[2] = true;
		}
		if (args.Contains("x")) { end = new Vector3(F(args["x"]), end.y, end.z); mask[0] = true; }
		if (args.Contains("y")) { end = new Vector3(end.x, F(args["y"]), end.z); mask[1] = true; }
		if (args.Contains("z")) { end = new Vector3(end.x, end.y, F(args["z"])); mask[2] = true; }
		if (kind == Kind.Fade) fEnd = F(args["a"]);
		if (kind == Kind.Value) { fStart = F(args["from"]); fEnd = F(args["to"]); }
		Vector3[] points = args["path"] as Vector3[];
		if (kind == Kind.Move && points != null)
		{
			path = new Vector3[points.Length + 1];
			path[0] = GetPos();
			points.CopyTo(path, 1);
		}
	}

	// A "From" tween shows the given value now and runs back to the present one.
	void SwapFrom()
	{
		ReadTarget();
		if (kind == Kind.Fade)
		{
			float a = GetAlpha();
			SetAlpha(fEnd);
			fEnd = a;
			return;
		}
		Vector3 present = kind == Kind.Move ? GetPos() : transform.localScale;
		if (kind == Kind.Move) SetPos(Mix(present, end, mask));
		else transform.localScale = Mix(present, end, mask);
		end = present;
	}

	void Begin()
	{
		begun = true;
		if (!targetRead) ReadTarget();
		switch (kind)
		{
			case Kind.Move: start = GetPos(); break;
			case Kind.Scale:
			case Kind.Punch: start = transform.localScale; break;
			case Kind.Rotate:
				// Start from the same angles taken the short way round to the end.
				Vector3 s = GetEuler();
				start = new Vector3(end.x + Wrap(s.x - end.x), end.y + Wrap(s.y - end.y), end.z + Wrap(s.z - end.z));
				break;
			case Kind.RotateBy: startRotation = transform.localRotation; break;
			case Kind.Fade: fStart = GetAlpha(); break;
		}
	}

	void Update()
	{
		runTime += Time.deltaTime;
		if (runTime < delay) return;
		if (!begun) Begin();
		float c = time > 0f ? (runTime - delay) / time : 1f;
		if (loop == LoopType.none)
		{
			if (c >= 1f) { Finish(); return; }
		}
		else if (loop == LoopType.loop) c -= (float)System.Math.Floor(c);
		else
		{
			c %= 2f;
			if (c > 1f) c = 2f - c;
		}
		Apply(Ease(c));
	}

	void Finish()
	{
		Apply(1f);
		if (onComplete != null)
			(onCompleteTarget ? onCompleteTarget : gameObject).SendMessage(onComplete);
		Destroy(this);
	}

	void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Move:
				if (path != null) MoveOnPath(e);
				else SetPos(Mix(GetPos(), Lerp(start, end, e), mask));
				break;
			case Kind.Scale:
				transform.localScale = Mix(transform.localScale, Lerp(start, end, e), mask);
				break;
			case Kind.Rotate:
				SetEuler(Mix(GetEuler(), Lerp(start, end, e), mask));
				break;
			case Kind.RotateBy:
				transform.localRotation = startRotation * Quaternion.Euler(end * (360f * e));
				break;
			case Kind.Fade:
				SetAlpha(e == 1f ? fEnd : fStart + (fEnd - fStart) * e);
				break;
			case Kind.Punch:
				// A shake that dies away and ends on the original scale.
				float shake = (float)System.Math.Sin(e * 6f * System.Math.PI) * (1f - e);
				transform.localScale = Mix(transform.localScale, start + end * shake, mask);
				break;
			case Kind.Value:
				if (onUpdate != null)
					gameObject.SendMessage(onUpdate, e == 1f ? fEnd : fStart + (fEnd - fStart) * e);
				break;
		}
	}

	void MoveOnPath(float e)
	{
		Vector3 before = transform.position;
		SetPos(PathPoint(e));
		Vector3 after = transform.position;
		if (orientToPath && after != before)
			transform.LookAt(after + (after - before));
	}

	// The point at fraction e of the path's length.
	Vector3 PathPoint(float e)
	{
		if (e >= 1f) return path[path.Length - 1];
		float total = 0f;
		for (int i = 0; i + 1 < path.Length; i++) total += Vector3.Distance(path[i], path[i + 1]);
		float d = e * total;
		for (int i = 0; i + 1 < path.Length; i++)
		{
			float leg = Vector3.Distance(path[i], path[i + 1]);
			if (d <= leg && leg > 0f) return path[i] + (path[i + 1] - path[i]) * (d / leg);
			d -= leg;
		}
		return path[path.Length - 1];
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)System.Math.Pow(2, -10 * t);
			case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
			default: return t;
		}
	}

	static float BounceOut(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e) { return e == 1f ? b : a + (b - a) * e; }

	// Only the axes in the mask take the new value.
	static Vector3 Mix(Vector3 present, Vector3 v, bool[] m)
	{
		return new Vector3(m[0] ? v.x : present.x, m[1] ? v.y : present.y, m[2] ? v.z : present.z);
	}

	static float Wrap(float d)
	{
		d %= 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	Vector3 GetPos() { return isLocal ? transform.localPosition : transform.position; }

	void SetPos(Vector3 v)
	{
		if (isLocal) transform.localPosition = v;
		else transform.position = v;
	}

	Vector3 GetEuler() { return isLocal ? transform.localEulerAngles : transform.eulerAngles; }

	void SetEuler(Vector3 v)
	{
		if (isLocal) transform.localEulerAngles = v;
		else transform.eulerAngles = v;
	}

	float GetAlpha()
	{
		GUITexture g = GetComponent<GUITexture>();
		if (g) return g.color.a;
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		return s ? s.color.a : 1f;
	}

	void SetAlpha(float a)
	{
		GUITexture g = GetComponent<GUITexture>();
		if (g) { Color c = g.color; g.color = new Color(c.r, c.g, c.b, a); return; }
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		if (s) { Color c = s.color; s.color = new Color(c.r, c.g, c.b, a); }
	}
}
