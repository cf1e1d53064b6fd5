/*
 * Keeps attack tuning values in one shared asset that is loaded when first needed. It also holds
 * the proc kinds that a weapon buff's tag is matched against, and two empty table types that are
 * loaded as assets.
 */
using UnityEngine;

namespace Game
{
	public class AttackData : ScriptableObject
	{
		public class WeaponProcProjectile
		{
			public enum Procs
			{
				None,
				Fire,
				Frost,
				Lightning,
				Acid
			}
		}

		private static AttackData s_instance;

		public float CritDamageMult = 1.5f;
		public float GrazeDamageMult = 0.5f;
		public float HitDamageMult = 1.0f;
		public float ConsumableCooldownTime = 5.0f;

		public static AttackData Instance
		{
			get
			{
				// !s_instance uses the Object bool conversion, so a destroyed instance is loaded
				// again. If the asset is absent, Load returns null and each later access tries
				// again.
				if ( !s_instance )
				{
					s_instance = Resources.Load<AttackData>( "Data/AttackData" );
				}
				return s_instance;
			}
		}
	}

	public class TalentAutoLevelTable : ScriptableObject
	{
	}

	public class AbilityProgressionTable : ScriptableObject
	{
	}
}
