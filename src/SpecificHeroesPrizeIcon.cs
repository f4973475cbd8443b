using System;
using UnityEngine;

/// <summary>
/// Sprite shown for a hero prize of this avatar instead of the generic hero icon.
/// </summary>
[Serializable]
public class SpecificHeroesPrizeIcon
{
	public string avatarId;
	public Sprite sprite;
}
