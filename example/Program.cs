// Does the engine's part, which is not here: makes a character as a scene would, then runs each
// job of CharacterStats once and prints its result.
using System;
using Game;
using UnityEngine;
using EffectAttachType = SDK.AttackBase.EffectAttachType;
using EffectEventType = SDK.StatusEffectVisualEffect.EffectEventType;

// The LeftHand and RightHand children act as bones. The mapper returns the child named like an
// attach point, and for any other point it falls back to the object's own transform.
var character = new GameObject( "Character" );
new GameObject( "LeftHand" ).transform.parent = character.transform;
new GameObject( "RightHand" ).transform.parent = character.transform;
character.AddComponent<AnimationBoneMapper>( );
var stats = character.AddComponent<CharacterStats>( );
var sword = new GameObject( "Sword" );
// Equipment is never added here, so this line needs it to have come in with CharacterStats.
// Otherwise GetComponent returns null and the assignment throws.
character.GetComponent<Equipment>( ).PrimaryWeapon = sword.AddComponent<Weapon>( );

// The tests expect this to be split on ';', trimmed and lowered to "bane", "soldier" and "scarlet
// chorus", and to keep only "soldier" once factions are filtered out.
stats.IdentifiesWith = "Bane; Soldier;Scarlet Chorus";
// Step 5 reads these back from BaseSkills by SkillType id: One_Handed is 5, Spell_Fire is 18 and
// Thrown is 37.
stats.OneHandedSkill = 12;
stats.Spell_FireSkill = 4;
stats.ThrownSkill = 7;
stats.Level = 3;
stats.Experience = 3400;
// Only the first ability is stealable, so the tests' rule gives 1 of 2 at step 7.
stats.ActiveAbilities.Add( new GenericAbility { Stealable = true } );
stats.ActiveAbilities.Add( new GenericAbility( ) );
stats.DominationLimit = 3;
stats.CurrentDomination = 1;

var equipped = stats.CachedEquipmentComponent( );
Console.WriteLine( "1. Equipment: primary " + equipped.PrimaryWeapon.gameObject.name + ", secondary " + ( equipped.SecondaryWeapon == null ? "none" : equipped.SecondaryWeapon.gameObject.name ) );
Console.WriteLine( "2. Identity: multiple " + stats.UsesMultiplieIdentities + ", all [" + string.Join( "|", stats.GetIdentityList( false ) ) + "], without factions [" + string.Join( "|", stats.GetIdentityList( true ) ) + "]" );

// The sword has no child named FIRSTWEAPONMOUNT, so both effects resolve to the sword's own
// transform.
var burning = new Game.StatusEffect { Duration = 5f };
burning.GameParams.Tag = "Fire";
burning.GameParams.VFXList = new[ ]
{
	new SDK.StatusEffectVisualEffect { AttachPoint = EffectAttachType.FIRSTWEAPONMOUNT, EventType = EffectEventType.LoopingEffect, VisualEffect = new GameObject( "FireGlow" ) },
	new SDK.StatusEffectVisualEffect { AttachPoint = EffectAttachType.FIRSTWEAPONMOUNT, EventType = EffectEventType.OnEffectStart, VisualEffect = new GameObject( "FireSpark" ) }
};
// The buff must be on the stack before AddToWeaponBuffs can attach its effects to the sword.
stats.AddWeaponBuffToStack( burning );
stats.AddToWeaponBuffs( sword );
// Find only sees children still parented to the sword, so a detached effect reads as gone.
Func<string> where = ( ) => "looping glow " + ( sword.transform.Find( "FireGlow" ) != null ? "on the sword" : "gone" ) + ", one-shot spark " + ( sword.transform.Find( "FireSpark" ) != null ? "launched on the sword" : "gone" );
Console.WriteLine( "3. Weapon buffs: " + stats.GetWeaponBuffType + " buff for " + burning.Duration + " s, on the sword " + stats.HasWeaponBuffOnObject( sword ) + "; " + where( ) );
// With the timing the tests check, a 5 s buff takes three steps: 3 s left after 2 s, 1 s left
// after 4 s, and gone after 6 s.
for ( int step = 1; stats.HasWeaponBuff; step++ )
{
	stats.UpdateWeaponBuffVFXStack( 2f );
	Console.WriteLine( "   after " + ( step * 2 ) + " s: buff left " + stats.HasWeaponBuff + ", on the sword " + stats.HasWeaponBuffOnObject( sword ) + "; " + where( ) );
}

// The tests expect Experience minus ExperienceNeededForLevel(Level).
Console.WriteLine( "4. Experience: " + stats.Experience + " at level " + stats.Level + ", " + stats.ExperienceSinceLevelup + " since the level-up" );
Console.WriteLine( "5. Base skills: One_Handed " + stats.BaseSkills[ ( int )SkillType.One_Handed ] + ", Spell_Fire " + stats.BaseSkills[ ( int )SkillType.Spell_Fire ] + ", Thrown " + stats.BaseSkills[ ( int )SkillType.Thrown ] + " (" + stats.BaseSkills.Count + " skills)" );

var table = stats.AutoLevelTalentsTable;
// Object has no == overload, so this is reference equality and shows whether the getter cached the
// table.
bool kept = stats.AutoLevelTalentsTable == table;
UnityEngine.Object.Destroy( table );
// The operand after && uses the bool conversion, which is false if the reloaded table is null or
// destroyed. Reading table.name after Destroy still works, because Destroy only sets a flag.
Console.WriteLine( "6. Tables: " + table.name + " kept " + kept + ", reloaded after Destroy " + ( stats.AutoLevelTalentsTable != table && stats.AutoLevelTalentsTable ) + "; " + stats.AbilityProgressionTable.name + " loaded" );
Console.WriteLine( "7. Stealable abilities: " + stats.StealableAbilities.Count + " of " + stats.ActiveAbilities.Count );
// Resources.Load builds a fresh AttackData, so these print its field defaults: 1.5, 0.5, 1 and 5
// s.
Console.WriteLine( "8. Multipliers: crit " + CharacterStats.CritMultiplier + ", graze " + CharacterStats.GrazeMultiplier + ", hit " + CharacterStats.HitMultiplier + ", consumable recovery " + CharacterStats.ConsumableRecoveryTime + " s" );
Console.WriteLine( "9. Domination: " + stats.DominationSlotsRemaining + " of " + stats.DominationLimit + " slots remaining" );
