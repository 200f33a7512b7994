// Stand-in for the iTween animation library: there is no animation here, so each call sets its end
// rotation or scale at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum LoopType { none }

	/// <summary>Builds a Hashtable from key/value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>x, y and z are given in whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		var angles = target.transform.localEulerAngles;
		target.transform.localEulerAngles = new Vector3(angles.x + Turns(args, "x"), angles.y + Turns(args, "y"), angles.z + Turns(args, "z"));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		target.transform.localScale = (Vector3)args["scale"];
	}

	static float Turns(Hashtable args, string axis)
	{
		return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) * 360 : 0;
	}
}
