/*
 * Animated button whose press does nothing; subclasses supply the action.
 */
using UnityEngine;

public class ButtonMini : ButtonAnimated 
{
	protected override void action()
	{
	}
}
