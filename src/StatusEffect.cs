/*
 * A status effect that carries a duration, a tag and its visual effects.
 */
namespace Game
{
	public class StatusEffect : SDK.StatusEffect
	{
		public float Duration;
		public StatusEffectParams GameParams = new StatusEffectParams( );
	}

	public class StatusEffectParams
	{
		public string Tag;
		public SDK.StatusEffectVisualEffect[ ] VFXList;
	}
}
