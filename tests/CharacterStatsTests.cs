/*
 * xUnit tests that build a character as the engine would, check each CharacterStats job, then
 * check the edge rules of identities and the weapon-buff stack. MakeCharacter gives a character
 * with LeftHand and RightHand bones, Equip fills the primary slot, and MakeBuff names its looping
 * and one-shot effects after the tag. That naming lets a test find them as children. The stub
 * Destroy acts at once, so an effect's end shows right away through its bool conversion.
 */
using System;
using Game;
using UnityEngine;
using Xunit;
using EffectAttachType = SDK.AttackBase.EffectAttachType;
using EffectEventType = SDK.StatusEffectVisualEffect.EffectEventType;
using Procs = Game.AttackData.WeaponProcProjectile.Procs;

namespace Game.Tests
{
	public class CharacterStatsTests
	{
		#region Helpers
		/// <summary>
		/// A character as the engine makes one, with LeftHand and RightHand bones.
		/// </summary>
		private static CharacterStats MakeCharacter( )
		{
			var character = new GameObject( "Character" );
			new GameObject( "LeftHand" ).transform.parent = character.transform;
			new GameObject( "RightHand" ).transform.parent = character.transform;
			character.AddComponent<AnimationBoneMapper>( );
			return character.AddComponent<CharacterStats>( );
		}

		private static Weapon Equip( CharacterStats stats )
		{
			var weapon = new GameObject( "Sword" ).AddComponent<Weapon>( );
			// If Equipment did not come in with CharacterStats, GetComponent returns null and this
			// line throws.
			stats.GetComponent<Equipment>( ).PrimaryWeapon = weapon;
			return weapon;
		}

		/// <summary>
		/// A status effect with a looping effect named tag + "Glow" and a one-shot effect named
		/// tag + "Spark", both at a weapon mount.
		/// </summary>
		private static StatusEffect MakeBuff( string tag, float duration )
		{
			var se = new StatusEffect { Duration = duration };
			se.GameParams.Tag = tag;
			// The glow sits at FIRSTWEAPONMOUNT and the spark at LASTWEAPONMOUNT. On a weapon with
			// no such children, both resolve to the weapon itself.
			se.GameParams.VFXList = new[ ]
			{
				new SDK.StatusEffectVisualEffect { AttachPoint = EffectAttachType.FIRSTWEAPONMOUNT, EventType = EffectEventType.LoopingEffect, VisualEffect = new GameObject( tag + "Glow" ) },
				new SDK.StatusEffectVisualEffect { AttachPoint = EffectAttachType.LASTWEAPONMOUNT, EventType = EffectEventType.OnEffectStart, VisualEffect = new GameObject( tag + "Spark" ) }
			};
			return se;
		}
		#endregion

		#region Jobs
		[Fact]
		public void EquipmentIsFoundAndGivesTheWeapons( )
		{
			var stats = MakeCharacter( );
			var weapon = Equip( stats );

			Assert.Same( stats.GetComponent<Equipment>( ), stats.CachedEquipmentComponent( ) );
			Assert.Same( weapon, stats.EquippedItems.PrimaryWeapon );
			Assert.Null( stats.EquippedItems.SecondaryWeapon );
		}

		[Fact]
		public void IdentityTagsAreSplitLoweredAndFilteredOfFactions( )
		{
			var stats = MakeCharacter( );
			stats.IdentifiesWith = "Bane; Soldier;Scarlet Chorus";

			Assert.True( stats.UsesMultiplieIdentities );
			Assert.Equal( new[ ] { "bane", "soldier", "scarlet chorus" }, stats.GetIdentityList( false ) );
			// Only "soldier" is left, so here "bane" and "scarlet chorus" count as factions.
			Assert.Equal( new[ ] { "soldier" }, stats.GetIdentityList( true ) );
		}

		[Fact]
		public void WeaponBuffIsPutOnTheWeaponAndEndsWhenItRunsOut( )
		{
			var stats = MakeCharacter( );
			var weapon = Equip( stats ).gameObject;

			stats.AddWeaponBuffToStack( MakeBuff( "Fire", 10f ) );
			stats.AddToWeaponBuffs( weapon );

			Assert.True( stats.HasWeaponBuff );
			Assert.True( stats.HasWeaponBuffOnObject( weapon ) );
			Assert.Equal( Procs.Fire, stats.GetWeaponBuffType );
			Assert.NotNull( weapon.transform.Find( "FireGlow" ) );
			Assert.NotNull( weapon.transform.Find( "FireSpark" ) );

			stats.RemoveFromWeaponBuffs( weapon );
			// Removing the buff from the weapon detaches the glow, so Find no longer sees it.
			Assert.Null( weapon.transform.Find( "FireGlow" ) );
			Assert.False( stats.HasWeaponBuffOnObject( weapon ) );

			stats.AddToWeaponBuffs( weapon );
			var glow = weapon.transform.Find( "FireGlow" ).gameObject;
			// The 10 s buff keeps 4 s after this step, so the glow stays alive. The next 6 s
			// overrun it, which ends the buff, detaches the glow and makes its bool false.
			stats.UpdateWeaponBuffVFXStack( 6f );
			Assert.True( stats.HasWeaponBuff );
			Assert.True( glow );

			stats.UpdateWeaponBuffVFXStack( 6f );
			Assert.False( stats.HasWeaponBuff );
			Assert.Null( weapon.transform.Find( "FireGlow" ) );
			Assert.False( glow );

			// A buff with only a one-shot effect lets the weapon go too when it is covered.
			var spark = MakeBuff( "Frost", 10f );
			// Keeps only the spark. When Acid covers this buff, the weapon must still be free to
			// take Acid's glow.
			spark.GameParams.VFXList = new[ ] { spark.GameParams.VFXList[ 1 ] };
			stats.AddWeaponBuffToStack( spark );
			stats.AddToWeaponBuffs( weapon );
			stats.AddWeaponBuffToStack( MakeBuff( "Acid", 10f ) );
			stats.AddToWeaponBuffs( weapon );
			Assert.NotNull( weapon.transform.Find( "AcidGlow" ) );
		}

		[Fact]
		public void ExperienceSinceLevelupIsWhatIsAboveTheLevel( )
		{
			var stats = MakeCharacter( );
			stats.Level = 2;
			// 250 above the level's threshold is what ExperienceSinceLevelup should report.
			stats.Experience = CharacterStats.ExperienceNeededForLevel( 2 ) + 250;

			Assert.Equal( 250, stats.ExperienceSinceLevelup );
		}

		[Fact]
		public void BaseSkillsHoldEachSkillUnderItsId( )
		{
			var stats = MakeCharacter( );
			stats.StealthSkill = 1;
			// Each value equals its skill id, so a misplaced index shows up. Gravity (32) and
			// Thrown (37) come after the unused ids 31, 35 and 36, so this checks that the list is
			// indexed by id.
			stats.Spell_TidecastingSkill = 30;
			stats.Spell_GravitySkill = 32;
			stats.ThrownSkill = 37;

			Assert.Equal( 1, stats.BaseSkills[ 1 ] );
			Assert.Equal( 30, stats.BaseSkills[ ( int )SkillType.Spell_Tidecasting ] );
			Assert.Equal( 32, stats.BaseSkills[ 32 ] );
			Assert.Equal( 37, stats.BaseSkills[ 37 ] );
		}

		[Fact]
		public void ProgressionTablesAreLoadedKeptAndReloadedOnceDestroyed( )
		{
			var stats = MakeCharacter( );
			var talents = stats.AutoLevelTalentsTable;
			var abilities = stats.AbilityProgressionTable;

			Assert.True( talents );
			Assert.True( abilities );
			Assert.Same( talents, stats.AutoLevelTalentsTable );
			Assert.Same( abilities, stats.AbilityProgressionTable );

			UnityEngine.Object.Destroy( talents );
			UnityEngine.Object.Destroy( abilities );
			// Destroy makes the cached tables read false, so the getters must load new instances.
			Assert.True( stats.AutoLevelTalentsTable );
			Assert.NotSame( talents, stats.AutoLevelTalentsTable );
			Assert.NotSame( abilities, stats.AbilityProgressionTable );
		}

		[Fact]
		public void StealableAbilitiesListsOnlyTheStealableOnes( )
		{
			var stats = MakeCharacter( );
			var stealable = new GenericAbility { Stealable = true };
			stats.ActiveAbilities.Add( new GenericAbility( ) );
			stats.ActiveAbilities.Add( stealable );

			Assert.Equal( new[ ] { stealable }, stats.StealableAbilities );
		}

		[Fact]
		public void AttackMultipliersComeFromAttackData( )
		{
			// This needs Resources/Data/AttackData.asset beside the test binary. Without it,
			// Instance is null and the test fails.
			Assert.True( AttackData.Instance );
			Assert.Equal( AttackData.Instance.CritDamageMult, CharacterStats.CritMultiplier );
			Assert.Equal( AttackData.Instance.GrazeDamageMult, CharacterStats.GrazeMultiplier );
			Assert.Equal( AttackData.Instance.HitDamageMult, CharacterStats.HitMultiplier );
			Assert.Equal( AttackData.Instance.ConsumableCooldownTime, CharacterStats.ConsumableRecoveryTime );
			// With the defaults the order holds: 0.5 < 1 < 1.5.
			Assert.True( CharacterStats.GrazeMultiplier < CharacterStats.HitMultiplier && CharacterStats.HitMultiplier < CharacterStats.CritMultiplier );
		}

		[Fact]
		public void DominationSlotsRemainingIsLimitLessCurrent( )
		{
			var stats = MakeCharacter( );
			stats.DominationLimit = 3;
			stats.CurrentDomination = 1;

			Assert.Equal( 2, stats.DominationSlotsRemaining );
		}
		#endregion

		#region Rules
		[Fact]
		public void EmptyOrSingleIdentityIsOneEntry( )
		{
			var empty = MakeCharacter( );
			// With IdentifiesWith unset, the list still holds one empty entry and counts as a
			// single identity.
			Assert.Equal( new[ ] { string.Empty }, empty.GetIdentityList( false ) );
			Assert.False( empty.UsesMultiplieIdentities );

			var single = MakeCharacter( );
			single.IdentifiesWith = "Bane";
			Assert.Equal( new[ ] { "bane" }, single.GetIdentityList( false ) );
			// The single tag is filtered as a faction, which leaves no entries.
			Assert.Empty( single.GetIdentityList( true ) );
		}

		[Fact]
		public void CoveredBuffLosesItsEffectsAndExpiryIsChargedToTheBuffsBeneath( )
		{
			var stats = MakeCharacter( );
			var weapon = Equip( stats ).gameObject;

			stats.AddWeaponBuffToStack( MakeBuff( "Acid", 20f ) );
			stats.AddWeaponBuffToStack( MakeBuff( "Frost", 4f ) );
			// Frost is on top when the effects are attached, so Frost's effects go on the weapon.
			stats.AddToWeaponBuffs( weapon );
			// Pushing Fire covers Frost, which takes Frost's effects off the weapon and leaves the
			// weapon with no buff on it.
			stats.AddWeaponBuffToStack( MakeBuff( "Fire", 5f ) );

			Assert.Null( weapon.transform.Find( "FrostGlow" ) );
			Assert.False( stats.HasWeaponBuffOnObject( weapon ) );

			// Fire runs out 0.5 s late: 5.5 s is charged beneath, which ends Frost and leaves
			// Acid 14.5 s, put on the equipped weapon.
			stats.UpdateWeaponBuffVFXStack( 5.5f );
			Assert.Equal( Procs.Acid, stats.GetWeaponBuffType );
			Assert.NotNull( weapon.transform.Find( "AcidGlow" ) );

			// This leaves Acid with 0.5 s, so the buff is still there. The next 1 s ends it.
			stats.UpdateWeaponBuffVFXStack( 14f );
			Assert.True( stats.HasWeaponBuff );
			stats.UpdateWeaponBuffVFXStack( 1f );
			Assert.False( stats.HasWeaponBuff );
		}

		[Fact]
		public void BuffIsAttachedOncePerObjectAndTransform( )
		{
			var stats = MakeCharacter( );
			var weapon = Equip( stats ).gameObject;
			stats.AddWeaponBuffToStack( MakeBuff( "Fire", 10f ) );

			// Both weapon mounts map to the weapon itself: one spark for the two.
			stats.AddToWeaponBuffs( weapon );
			// Detaching the spark by hand means that a second launch would show up under the
			// weapon.
			weapon.transform.Find( "FireSpark" ).parent = null;
			Assert.Null( weapon.transform.Find( "FireSpark" ) );

			stats.AddToWeaponBuffs( weapon );
			// The buff is already attached to this object, so nothing is launched again.
			Assert.Null( weapon.transform.Find( "FireSpark" ) );
		}

		[Fact]
		public void WithNothingEquippedTheNextBuffGoesOnBothHands( )
		{
			var stats = MakeCharacter( );
			stats.AddWeaponBuffToStack( MakeBuff( "Lightning", 10f ) );
			// No weapon is equipped, and Fire lasts 1 s on top of Lightning.
			stats.AddWeaponBuffToStack( MakeBuff( "Fire", 1f ) );

			// Exactly 1 s ends Fire. Lightning then goes on the character itself, and its LeftHand
			// and RightHand points map to the bone children.
			stats.UpdateWeaponBuffVFXStack( 1f );

			Assert.True( stats.HasWeaponBuffOnObject( stats.gameObject ) );
			Assert.NotNull( stats.transform.Find( "LeftHand" ).Find( "LightningGlow" ) );
			Assert.NotNull( stats.transform.Find( "RightHand" ).Find( "LightningGlow" ) );
		}

		[Fact]
		public void WeaponBuffTypeNeedsABuffAndIsNoneForAnUnnamedTag( )
		{
			var stats = MakeCharacter( );
			// Asking for the buff type with an empty stack throws.
			Assert.Throws<InvalidOperationException>( ( ) => stats.GetWeaponBuffType );

			stats.AddWeaponBuffToStack( MakeBuff( "Poison", 10f ) );
			// "Poison" names no proc, so the result is None.
			Assert.Equal( Procs.None, stats.GetWeaponBuffType );
			stats.AddWeaponBuffToStack( MakeBuff( "frost", 10f ) );
			// The top buff decides the type, and "frost" matches Frost regardless of case.
			Assert.Equal( Procs.Frost, stats.GetWeaponBuffType );
		}
		#endregion
	}
}
