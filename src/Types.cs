/*
 * Declares an attribute, enums, classes and delegates that character data refers to. Most of these
 * types have no members. DefenseCategory has eight values, PerceptionAdjustment has only Normal,
 * and GenericAbility adds nothing to its base, whose Stealable flag is what the stealable-ability
 * list filters on.
 */
using System;

namespace Game
{
	/// <summary>
	/// Persistent can mark only fields and properties.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property )]
	public class PersistentAttribute : Attribute
	{
	}

	public enum Race
	{
	}

	public enum Subrace
	{
	}

	public enum BodyType
	{
	}

	public enum Class
	{
	}

	public enum NoiseLevelType
	{
	}

	public enum AttributeScoreType
	{
	}

	public enum DefenseCategory
	{
		Encounter_Trash,
		Encounter_Standard_D1,
		Encounter_Standard_D2,
		Encounter_Standard_D3,
		Encounter_Miniboss_D1,
		Encounter_Miniboss_D2,
		Companion_09,
		Encounter_Boss
	}

	public enum PerceptionAdjustment
	{
		Normal
	}

	public class Religion
	{
		public enum Deity
		{
		}

		public enum PaladinOrder
		{
		}
	}

	public class SkyPillarRecruit
	{
	}

	public class Faction
	{
	}

	public class GenericTalent
	{
	}

	public class GenericAbility : SDK.GenericAbility
	{
	}

	public delegate void DefenseEvent( );
	public delegate void GameInputEventHandle( );
	public delegate void FatigueLevelChanged( );
}
