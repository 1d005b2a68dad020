/*
 * The tactic reporting Tactic.None, with every other member left at its base behaviour.
 */
using UnityEngine;

public class NoneTactic : TacticType
{
	public override Tactic GetEnum()
	{
		return Tactic.None;
	}
}
