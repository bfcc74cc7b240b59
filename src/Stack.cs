using System;
using System.Collections.Generic;

/// <summary>
/// A package stack: Packages holds a package type (0 to 2) per slot, bottom first.
/// </summary>
[Serializable]
public class Stack
{
	public int ID;
	public List<int> Packages;
}
