/*
 * Carries one hit's damage, both shooters, the headshot flag and the impact position to onHarm
 * handlers.
 */
using UnityEngine;

public class Harm
{
	public int value;
	public Shooter target;
	public Shooter source;
	public bool burstHead;

	private Vector2 _pos = Vector2.zero;
	public Vector2 pos
	{
		get
		{
			return new Vector2(this._pos.x, this._pos.y);
		}
		set
		{
			this._pos = new Vector2(value.x, value.y);
		}
	}
}
