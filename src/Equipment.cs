using UnityEngine;

namespace Game
{
	public class Equipment : MonoBehaviour
	{
		public Weapon PrimaryWeapon;
		public Weapon SecondaryWeapon;
	}

	public class Weapon : MonoBehaviour
	{
	}

	public class AnimationBoneMapper : MonoBehaviour
	{
		/// <summary>
		/// The child of go named like the attach point, else go's own transform, so several
		/// points can map to one transform.
		/// </summary>
		public Transform this[ GameObject go, SDK.AttackBase.EffectAttachType point ]
		{
			get
			{
				var bone = go.transform.Find( point.ToString( ) );

				if ( bone == null )
				{
					return go.transform;
				}
				return bone;
			}
		}
	}
}
