/*
 * Holds the data half of the game's character stats component: limits and tuning constants, the
 * character's race, class and faith, attribute bonuses, skill ranks with a matching bonus field
 * for most skills, and a long set of accuracy, defense, damage and hit-outcome modifiers. The
 * class is partial and derives from SDK.CharacterStats, so behaviour lives in other parts and in
 * the base type. Most fields carry the Persistent attribute, while caches, lookup tables, flags,
 * delegates and editor-only references such as UnarmedAttackPrefab do not. RequireComponent makes
 * Unity add an Equipment component to the same GameObject when this component is added in the
 * editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Game
{
    [RequireComponent(typeof(Equipment))]
    public partial class CharacterStats : SDK.CharacterStats
    {
		/// <summary>
		/// Skill ceiling; the Range(0f, 9999f) attributes on the accuracy and defense bonus fields
		/// below repeat this value as a literal, so changing this constant does not move those
		/// slider limits.
		/// </summary>
		public const float MAX_SKILL = 9999f;
		/// <summary>
		/// Upper bound for attributes. It bounds the sliders on the base attribute and attribute
		/// bonus fields.
		/// </summary>
		public const float MAX_ATTRIBUTE = 50f;
		/// <summary>
		/// Distance limits for perception and stealth, in the same world units as the speed
		/// constants below.
		/// </summary>
		public const float MAX_PERCEPTION_DISTANCE = 7f;
		public const float MAX_STEALTH_RADIUS = 4f;
		/// <summary>
		/// Walk and run defaults for regular characters and animal companions; companions share the
		/// walk value of 2 but run at 5.5 instead of 4.
		/// </summary>
		public const float DEFAULT_WALK_SPEED = 2f;
		public const float DEFAULT_RUN_SPEED = 4f;
		public const float DEFAULT_ANIMAL_COMPANION_WALK_SPEED = 2f;
		public const float DEFAULT_ANIMAL_COMPANION_RUN_SPEED = 5.5f;
		/// <summary>
		/// Spell slot cap held as an int constant, unlike the float limits above.
		/// </summary>
		public const int MAX_SPELLSLOTS = 12;
		/// <summary>
		/// Three ascending fatigue thresholds, 57600 &lt; 72000 &lt; 86400, named from minor to
		/// critical exhaustion.
		/// </summary>
		private const float FatigueMinorExhaustionTime = 57600f;
		private const float FatigueMajorExhaustionTime = 72000f;
		private const float FatigueCriticalExhaustionTime = 86400f;
		/// <summary>
		/// Flat accuracy change for a damaged weapon; being negative, it lowers accuracy by 10
		/// points.
		/// </summary>
		private const int m_damaged_weapon_accuracy_bonus = -10;
		/// <summary>
		/// Multiplier above 1 for damaged armor; applied to a speed factor of 1.0 it gives 1.1, a
		/// ten percent increase.
		/// </summary>
		private const float m_damaged_armor_speed_multiplier = 1.1f;

		/// <summary>
		/// Only this field of the block is marked Persistent; nothing shown in this part reads or
		/// writes it.
		/// </summary>
		[Persistent]
		public bool AbilitiesWereStolen;

		/// <summary>
		/// DefenseCategory comes from the table named in the tooltip; this field picks which row of
		/// that table the character uses.
		/// </summary>
		[Tooltip("Data from Resources\\Data\\Tables\\CharacterDefenses.csv, defines things like BaseMaxHP, HPperLevel, etc.")]
		[Persistent]
		public DefenseCategory CharacterDefenseCategory;

		[Persistent]
		[Tooltip("")]
		public Race CharacterRace;

		[Tooltip("")]
		[Persistent]
		public Subrace CharacterSubrace;

		[Persistent]
		[Tooltip("")]
		public BodyType CharacterBodyType;

		[Tooltip("")]
		[Persistent]
		public Class CharacterClass;

		[Tooltip("")]
		[Persistent]
		public Religion.Deity Deity;

		[Tooltip("")]
		[Persistent]
		public Religion.PaladinOrder PaladinOrder;

		/// <summary>
		/// Two lists kept in parallel, one of them without faction tags; neither is marked
		/// Persistent, and both stay null until code elsewhere assigns them.
		/// </summary>
		private List<string> m_identifiesList;
		private List<string> m_identifiesListNoFactionTags;

		/// <summary>
		/// The six attribute bonus fields are ints with a float Range of 0 to MAX_ATTRIBUTE;
		/// HideInInspector keeps them off the default inspector, so the slider bound only matters
		/// where a custom editor draws them.
		/// </summary>
		[HideInInspector]
		[Persistent]
		[Range(0f, MAX_ATTRIBUTE)]
		public int ResolveBonus;

		[HideInInspector]
		[Persistent]
		[Range(0f, MAX_ATTRIBUTE)]
		public int MightBonus;

		[Persistent]
		[Range(0f, MAX_ATTRIBUTE)]
		[HideInInspector]
		public int FinesseBonus;

		[Range(0f, MAX_ATTRIBUTE)]
		[HideInInspector]
		[Persistent]
		public int QuicknessBonus;

		[Tooltip("")]
		[HideInInspector]
		[Range(0f, MAX_ATTRIBUTE)]
		[Persistent]
		public int WitsBonus;

		[HideInInspector]
		[Range(0f, MAX_ATTRIBUTE)]
		[Persistent]
		public int VitalityBonus;

		/// <summary>
		/// Skill ranks are plain ints with no Range attribute, so MAX_SKILL is not enforced by the
		/// inspector on these fields.
		/// </summary>
		[Tooltip("")]
		[Persistent]
		public int StealthSkill;

		[Persistent]
		[Tooltip("")]
		public int AthleticsSkill;

		[Persistent]
		[Tooltip("")]
		public int LoreSkill;

		[Persistent]
		[Tooltip("")]
		public int MechanicsSkill;

		[Tooltip("")]
		[Persistent]
		public int OneHandedSkill;

		[Persistent]
		[Tooltip("")]
		public int DualWieldSkill;

		[Persistent]
		[Tooltip("")]
		public int TwoHandedSkill;

		[Persistent]
		[Tooltip("")]
		public int StaffSkill;

		[Tooltip("")]
		[Persistent]
		public int UnarmedSkill;

		[Tooltip("")]
		[Persistent]
		public int BowsSkill;

		[Tooltip("")]
		[Persistent]
		public int MagicalWeaponSkill;

		[Persistent]
		[Tooltip("")]
		public int LightArmorSkill;

		[Persistent]
		[Tooltip("")]
		public int HeavyArmorSkill;

		[Tooltip("")]
		[Persistent]
		public int ParrySkill;

		[Tooltip("")]
		[Persistent]
		public int DodgeSkill;

		[Tooltip("")]
		[Persistent]
		public int EngagementSkill;

		[Tooltip("")]
		[Persistent]
		public int ProtectionSkill;

		[Tooltip("")]
		[Persistent]
		public int Spell_FireSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_FrostSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_LightningSkill;

		[Tooltip("")]
		[Persistent]
		public int Spell_AcidSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_StrengthenSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_WeakenSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_FrenzySkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_HealSkill;

		[Tooltip("")]
		[Persistent]
		public int Spell_FearSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_DrainSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_HallucinationSkill;

		[Tooltip("")]
		[Persistent]
		public int Spell_SpiritCallSkill;

		/// <summary>
		/// FormerlySerializedAs lets Unity load a value serialized under the name given in the
		/// attribute into this field, so scenes and prefabs written with that name keep their
		/// value.
		/// </summary>
		[Tooltip("")]
		[Persistent]
		[FormerlySerializedAs("Spell_TidecallingSkill")]
		public int Spell_TidecastingSkill;

		[Persistent]
		[Tooltip("")]
		public int Spell_GravitySkill;

		[Tooltip("")]
		[Persistent]
		public int Spell_StoneSkill;

		[Persistent]
		[Tooltip("")]
		public int PerformanceSkill;

		[Tooltip("")]
		[Persistent]
		public int ThrownSkill;

		/// <summary>
		/// Integer override limited in the inspector to 0 through 3; its default of 0 is the same
		/// value an unset field has.
		/// </summary>
		[Persistent]
		[HideInInspector]
		[Range(0f, 3f)]
		public int AttackSplit_Override;

		/// <summary>
		/// Null in the inspector means the default unarmed attack prefab named in the tooltip is
		/// used instead.
		/// </summary>
		[Tooltip("If unspecified, it will use the 'Default_Unarmed_Attack' prefab in Resources/Prefabs/DefaultAttacks")]
		public GameObject UnarmedAttackPrefab;

		/// <summary>
		/// Runtime flags and counters, not marked Persistent, so they start at false or 0 on each
		/// new instance.
		/// </summary>
		private bool m_needAttackMeleeAttachment;
		private bool m_needRemoveExistingMeleeAttachment;
		private bool m_rebuildModalAbilities;
		private int m_rolledAttackSplitCount;
		/// <summary>
		/// Lookup tables held by reference and not marked Persistent; they are null until assigned
		/// elsewhere.
		/// </summary>
		private TalentAutoLevelTable m_autoLevelTalentsTable;
		private AbilityProgressionTable m_abilityProgressionTable;

		/// <summary>
		/// Each Bonus field pairs with the Skill field of the same stem, keeping a hidden,
		/// persistent modifier apart from the base rank.
		/// </summary>
		[HideInInspector]
		[Persistent]
		public int StealthBonus;

		[Persistent]
		[HideInInspector]
		public int AthleticsBonus;

		[HideInInspector]
		[Persistent]
		public int LoreBonus;

		/// <summary>
		/// A second lore bonus kept apart from LoreBonus, under a name tied to requirements.
		/// </summary>
		[HideInInspector]
		[Persistent]
		public int LoreBonusForRequirement;

		[HideInInspector]
		[Persistent]
		public int MechanicsBonus;

		[Persistent]
		[HideInInspector]
		public int OneHandedBonus;

		[HideInInspector]
		[Persistent]
		public int DualWieldBonus;

		[Persistent]
		[HideInInspector]
		public int TwoHandedBonus;

		[HideInInspector]
		[Persistent]
		public int StaffBonus;

		[HideInInspector]
		[Persistent]
		public int UnarmedBonus;

		[HideInInspector]
		[Persistent]
		public int BowsBonus;

		[HideInInspector]
		[Persistent]
		public int MagicalWeaponBonus;

		[Persistent]
		[HideInInspector]
		public int LightArmorBonus;

		[Persistent]
		[HideInInspector]
		public int HeavyArmorBonus;

		[Persistent]
		[HideInInspector]
		public int ParryBonus;

		[Persistent]
		[HideInInspector]
		public int ShieldParryBonus;

		[Persistent]
		[HideInInspector]
		public int DodgeBonus;

		[HideInInspector]
		[Persistent]
		public int EngagementBonus;

		[Persistent]
		[HideInInspector]
		public int ProtectionBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_FireBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_FrostBonus;

		[Persistent]
		[HideInInspector]
		public int Spell_LightningBonus;

		[Persistent]
		[HideInInspector]
		public int Spell_AcidBonus;

		[Persistent]
		[HideInInspector]
		public int Spell_StrengthenBonus;

		[Persistent]
		[HideInInspector]
		public int Spell_WeakenBonus;

		[Persistent]
		[HideInInspector]
		public int Spell_FrenzyBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_HealBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_FearBonus;

		[Persistent]
		[HideInInspector]
		public int Spell_DrainBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_HallucinationBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_SpiritCallBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_TidecastingBonus;

		[Persistent]
		[HideInInspector]
		public int Spell_GravityBonus;

		[HideInInspector]
		[Persistent]
		public int Spell_StoneBonus;

		[HideInInspector]
		[Persistent]
		public int PerformanceBonus;

		[HideInInspector]
		[Persistent]
		public int ThrownBonus;

		/// <summary>
		/// Unspent attribute and talent points are public and persistent, so any code holding the
		/// component can change them directly.
		/// </summary>
		[Persistent]
		public int AttributePoints;

		[Persistent]
		public int TalentPoints;

		/// <summary>
		/// Private counter, marked Persistent, keyed by name to training done during the current
		/// level.
		/// </summary>
		[Persistent]
		private int m_numSkillsTrainedThisLevel;

		[HideInInspector]
		[Persistent]
		public float HealthRechargeBonus;

		/// <summary>
		/// Private accumulator named for fatigue; the exhaustion constants above are the thresholds
		/// named for it.
		/// </summary>
		[Persistent]
		private float m_fatigueAccrued;

		[HideInInspector]
		[Persistent]
		public int PersonalCooldownInverseHealthMultCounter;

		/// <summary>
		/// Accuracy bonuses split by attack kind and situation, each limited in the inspector to 0
		/// through 9999.
		/// </summary>
		[HideInInspector]
		[Range(0f, 9999f)]
		[Persistent]
		public int MeleeAccuracyBonus;

		[Persistent]
		[HideInInspector]
		[Range(0f, 9999f)]
		public int RangedAccuracyBonus;

		[Persistent]
		[Range(0f, 9999f)]
		[HideInInspector]
		public int UnarmedAccuracyBonus;

		[Persistent]
		[Range(0f, 9999f)]
		[HideInInspector]
		public int VesselAccuracyBonus;

		[Persistent]
		[Range(0f, 9999f)]
		[HideInInspector]
		public int BeastAccuracyBonus;

		[Persistent]
		[Range(0f, 9999f)]
		[HideInInspector]
		public int WilderAccuracyBonus;

		[Range(0f, 9999f)]
		[HideInInspector]
		[Persistent]
		public int PrimordialAccuracyBonus;

		[HideInInspector]
		[Persistent]
		[Range(0f, 9999f)]
		public int FlankedAccuracyBonus;

		/// <summary>
		/// Defense bonuses for the three saving defenses, named afflictions and states such as
		/// being stunned or knocked down, all with the same 0 to 9999 inspector range.
		/// </summary>
		[HideInInspector]
		[Range(0f, 9999f)]
		[Persistent]
		public int EnduranceDefenseBonus;

		[Range(0f, 9999f)]
		[HideInInspector]
		[Persistent]
		public int WillDefenseBonus;

		[HideInInspector]
		[Persistent]
		[Range(0f, 9999f)]
		public int SpiritDefenseBonus;

		[Range(0f, 9999f)]
		[HideInInspector]
		[Persistent]
		public int VeilDeflectionBonus;

		[Range(0f, 9999f)]
		[Persistent]
		[HideInInspector]
		public int KnockdownDefenseBonus;

		[HideInInspector]
		[Range(0f, 9999f)]
		[Persistent]
		public int StunDefenseBonus;

		[Persistent]
		[HideInInspector]
		[Range(0f, 9999f)]
		public int PoisonDefenseBonus;

		[HideInInspector]
		[Persistent]
		[Range(0f, 9999f)]
		public int DiseaseDefenseBonus;

		[HideInInspector]
		[Range(0f, 9999f)]
		[Persistent]
		public int PushDefenseBonus;

		[Range(0f, 9999f)]
		[HideInInspector]
		[Persistent]
		public int WhileKnockeddownDefenseBonus;

		[Range(0f, 9999f)]
		[Persistent]
		[HideInInspector]
		public int WhileStunnedDefenseBonus;

		/// <summary>
		/// Persistent bool among the evasion-related fields; its name states what it is for.
		/// </summary>
		[HideInInspector]
		[Persistent]
		public bool EvadeEverything;

		[HideInInspector]
		[Persistent]
		[Range(0f, 9999f)]
		public int DistantEnemyBonus;

		[HideInInspector]
		[Range(0f, 9999f)]
		[Persistent]
		public int DistantEnemyWeaponAccuracyBonus;

		[HideInInspector]
		[Persistent]
		[Range(0f, 9999f)]
		public int NearestAllyWithSharedTargetAccuracyBonus;

		[HideInInspector]
		[Persistent]
		[Tooltip("Increased accuracy for traps from items.")]
		[Range(0f, 9999f)]
		public int TrapAccuracyBonus;

		[Persistent]
		[HideInInspector]
		public int TrapDetectionAttributeBonus;

		[HideInInspector]
		[Persistent]
		public int TrapDetectionSkillBonus;

		[HideInInspector]
		[Persistent]
		public float ThrownWeaponExtraAttackRange;

		[HideInInspector]
		[Persistent]
		public float AbilityExtraAttackRange;

		/// <summary>
		/// Engagement distance bonus is a float with its own narrower inspector range of 0 to 10.
		/// </summary>
		[HideInInspector]
		[Range(0f, 10f)]
		[Persistent]
		public float EngagementDistanceBonus;

		[HideInInspector]
		[Range(0f, 9999f)]
		[Persistent]
		public int DisengagementAccuracyBonus;

		[Persistent]
		[HideInInspector]
		public float DisengagementDamageBonus;

		[Persistent]
		[HideInInspector]
		public int DisengagementDefenseBonus;

		[Tooltip("")]
		[Persistent]
		public bool ImmuneToEngagement;

		/// <summary>
		/// A multiplier and a bool stored side by side and named for saving damage to apply; both
		/// are persistent.
		/// </summary>
		[HideInInspector]
		[Persistent]
		public float SavedDamageToApplyMult;

		[Persistent]
		[HideInInspector]
		public bool SavingDamageToApply;

		[HideInInspector]
		[Persistent]
		public float DamageReceivedSinceDamageDealt;

		[Persistent]
		[HideInInspector]
		public float DamageMinBonus;

		[Persistent]
		[HideInInspector]
		public float BonusUnarmedDamage;

		[Persistent]
		[HideInInspector]
		public float BonusMeleeDamage;

		[Persistent]
		[HideInInspector]
		public float BonusDTFromArmor;

		/// <summary>
		/// DTBypass carries no attack-type qualifier, while the four fields below are split into
		/// melee, ranged, thrown and unarmed as their tooltips state.
		/// </summary>
		[HideInInspector]
		[Persistent]
		public float DTBypass;

		[Tooltip("Bonus DT bypass on melee attacks.")]
		[HideInInspector]
		[Persistent]
		public float MeleeDTBypass;

		[HideInInspector]
		[Persistent]
		[Tooltip("Bonus DT bypass on ranged attacks.")]
		public float RangedDTBypass;

		[Persistent]
		[Tooltip("Bonus DT bypass on ranged thrown attacks.")]
		[HideInInspector]
		public float ThrownWeaponDTBypass;

		[Tooltip("Bonus DT bypass on unarmed attacks.")]
		[HideInInspector]
		[Persistent]
		public float UnarmedDTBypass;

		[Persistent]
		[HideInInspector]
		public float MeleeDamageRangePctIncreaseToMin;

		/// <summary>
		/// Float percentages named for shifting one hit outcome into another, such as crit to hit
		/// or graze to miss; the Enemy fields are named for enemies' results and the Bonus fields
		/// for this character's own.
		/// </summary>
		[Persistent]
		[HideInInspector]
		public float EnemyCritToHitPercent;

		[Persistent]
		[HideInInspector]
		public float EnemyHitToGrazePercent;

		[Persistent]
		[HideInInspector]
		public float EnemyReflexGrazeToMissPercent;

		[HideInInspector]
		[Persistent]
		public float DeflectReflexGrazeToMissPercent;

		[Persistent]
		[HideInInspector]
		public float FortitudeWillGrazeToMissPercent;

		[HideInInspector]
		[Persistent]
		public float BonusGrazeToHitPercent;

		[Persistent]
		[HideInInspector]
		public float BonusGrazeToMissPercent;

		[HideInInspector]
		[Persistent]
		public float BonusGrazeToHitPercentMeleeOneHanded;

		[HideInInspector]
		[Persistent]
		public float BonusCritToHitPercent;

		[Persistent]
		[HideInInspector]
		public float BonusMissToGrazePercent;

		[Persistent]
		[HideInInspector]
		public float BonusHitToCritPercent;

		[HideInInspector]
		[Persistent]
		public float BonusHitToCritPercentEnemyBelow10Percent;

		[HideInInspector]
		[Persistent]
		public float BonusHitToGrazePercent;

		[Persistent]
		[Tooltip("Adds extra bounces (in a straight line) to any ranged attack that has no bounces")]
		public int ExtraStraightBounces;

		/// <summary>
		/// Private and persistent, unlike the public ExtraStraightBounces above, so only members of
		/// this class can read or change it.
		/// </summary>
		[Persistent]
		private int m_extraStraightBouncesOnMissOrGraze;

		[Persistent]
		private bool m_isDisarmed;

		[Persistent]
		private int m_chaosBlastBonusAccuracy;

		[Persistent]
		[HideInInspector]
		public float CritHitDamageMultiplierBonus;

		[HideInInspector]
		[Persistent]
		public float CritHitDamageMultiplierBonusEnemyBelow10Percent;

		[HideInInspector]
		[Persistent]
		public int ImprovedFlanking;

		/// <summary>
		/// Stored as an int, not a bool, under a name about spell casting being disabled.
		/// </summary>
		[Persistent]
		private int m_spellCastingDisabled;

		[Persistent]
		[HideInInspector]
		public float CurrentGrimoireCooldown;

		[Persistent]
		[HideInInspector]
		public float GrimoireCooldownBonus;

		[Persistent]
		[HideInInspector]
		public float WeaponSwitchCooldownBonus;

		[Persistent]
		[HideInInspector]
		public float WoundDelay;

		[Persistent]
		[HideInInspector]
		public int UnconsciousnessDelayed;

		[Persistent]
		[HideInInspector]
		public int SpellDefenseBonus;

		[Persistent]
		[HideInInspector]
		public int RangedDeflectionBonus;

		[HideInInspector]
		[Persistent]
		public int DO_NOT_USE_TwoHandedDeflectionBonus;

		[Persistent]
		[HideInInspector]
		public int BonusUsesPerRestPastThree;

		[Persistent]
		[HideInInspector]
		public int UnarmedAttackRankSplitAdjustment;

		[Persistent]
		[HideInInspector]
		public float ChanterPhraseDefensiveRadiusBonus;

		[HideInInspector]
		[Persistent]
		public int ChanterPhraseOffensiveAccuracyBonus;

		[Persistent]
		[HideInInspector]
		public float ArmorSpeedFactorAdj;

		[Persistent]
		[Tooltip("Flat increases recovery multiplier when moving with a ranged weapon in the primary slot.")]
		[HideInInspector]
		public float RangedMovingRecoveryReductionPct;

		[Tooltip("Flat increases recovery multiplier when moving.")]
		[HideInInspector]
		[Persistent]
		public float MovingRecoveryReductionPct;

		/// <summary>
		/// An int used as a flag per its tooltip: any value other than 0 switches the behaviour on.
		/// </summary>
		[Persistent]
		[Tooltip("If non-zero, the character receives no penalties to recovery time from equipped armor and shield.")]
		[HideInInspector]
		public int IgnoreArmorAndShieldRecoveryPenalties;

		[HideInInspector]
		[Persistent]
		public float ExtraSimultaneousHitDefenseBonus;

		[Persistent]
		[HideInInspector]
		public int AOEDefenseBonus;

		[HideInInspector]
		[Persistent]
		public bool TwoHandedIsOneHanded;

		[Persistent]
		[HideInInspector]
		public int AllSkillsWoundBonus;

		[Persistent]
		[HideInInspector]
		public int AllSkillsBonus;

		/// <summary>
		/// Delegate field with no subscribers by default, so it is null until assigned and callers
		/// must check before invoking; being a public field, assigning with = replaces every
		/// earlier subscriber.
		/// </summary>
		public Action<CharacterStats> HitInterruptRecovery;

		[Tooltip("Each 'Element #' refers to the index number of the 'SavedSpellConfigs' in the Player component on the Player GameObject. The element # in SavedSpellConfig should match the index VALUE (for ex. [SavedSpellConfig Element 2] with [PremadeSpellIndex Element 0 = 2])")]
		[Persistent]
		public int[] PremadeSpellIndex;

		/// <summary>
		/// Noise level and its timer are both persistent and private.
		/// </summary>
		[Persistent]
		private NoiseLevelType m_noiseLevel;

		[Persistent]
		private float m_noiseTimer;

		/// <summary>
		/// Unsigned field, so it cannot hold negative values.
		/// </summary>
		[Persistent]
		private uint m_loreReveal;

		[Persistent]
		private float m_detectTimer;

		[Persistent]
		private float m_targetableByMeleeTimer;

		[Persistent]
		private int m_redirectMeleeAttacks;

		/// <summary>
		/// Invisibility mode and aggro counter are private and not marked Persistent, so they start
		/// from their defaults on each new instance.
		/// </summary>
		private InvisMode m_invisMode;
		private int m_noAggro;

		[Persistent]
		private float m_consumableCooldownTimer;

		/// <summary>
		/// Cached faction reference, not marked Persistent and null until assigned.
		/// </summary>
		private Faction m_Faction;

		/// <summary>
		/// Public event-like field named for defense adjustment; its type is defined outside this
		/// part.
		/// </summary>
		public DefenseEvent OnDefenseAdjustment;

		public SkyPillarRecruit m_skyPillarRecruitData;

		/// <summary>
		/// Two flags kept apart on purpose: m_hasRestored is not marked Persistent and starts false
		/// on each instance, while m_adjustedFromData is marked Persistent.
		/// </summary>
		private bool m_hasRestored;

		[Persistent]
		private bool m_adjustedFromData;

		[Tooltip("If checked will prevent any status effects from being applied to this object regardless of source.")]
		public bool PreventStatusEffectApplication;

		/// <summary>
		/// Persistent level number named for the last level-up notification; it starts at 0.
		/// </summary>
		[Persistent]
		private int m_LastLevelUpNotified;
	}
}
