/*
 * Gives the base types the game builds on: ability and status-effect bases, a record of where and
 * when a visual effect plays, the attach points, and helpers that start and end effects. Both
 * launch helpers copy the effect and parent the copy under the given transform. The end handler
 * can detach the copy before destroying it.
 */
using UnityEngine;

namespace SDK
{
	public class CharacterStats : MonoBehaviour
	{
	}

	public class GenericAbility
	{
		public bool Stealable;
	}

	public class StatusEffect
	{
	}

	public class StatusEffectVisualEffect
	{
		public enum EffectEventType
		{
			OnEffectStart,
			LoopingEffect
		}

		public AttackBase.EffectAttachType AttachPoint;
		public EffectEventType EventType;
		public GameObject VisualEffect;
	}

	public class AttackBase
	{
		/// <summary>
		/// Weapon mounts come last, so that every point from FIRSTWEAPONMOUNT on is one.
		/// </summary>
		public enum EffectAttachType
		{
			LeftHand,
			RightHand,
			FIRSTWEAPONMOUNT,
			LASTWEAPONMOUNT
		}
	}

	public static class GameUtilities
	{
		public static void LaunchEffect( GameObject effect, float scale, Transform parent )
		{
			// A one-shot launch takes the looping path but discards the copy, so the caller cannot
			// end it later.
			LaunchLoopingEffect( effect, scale, parent );
		}

		public static GameObject LaunchLoopingEffect( GameObject effect, float scale, Transform parent )
		{
			var fx = Object.Instantiate( effect );
			fx.transform.parent = parent;
			return fx;
		}

		public static void VFXHelper_ActivateEndVFXHandler( GameObject fx, float delay, bool detach )
		{
			if ( detach )
			{
				fx.transform.parent = null;
			}
			// Object.Destroy ignores the delay, so the effect ends at once.
			Object.Destroy( fx, delay );
		}
	}
}
