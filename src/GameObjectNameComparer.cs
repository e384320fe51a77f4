/*
 * Orders Transforms by name through string CompareTo; the casts throw unless both arguments are
 * Transforms.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameObjectNameComparer : IComparer
{
	#region IComparer implementation
	int IComparer.Compare (object a, object b)
	{
		return ((Transform)a).name.CompareTo(((Transform)b).name);
	}
	#endregion
}
