/*
 * Holds a character's game-side stats on top of the SDK base class: base attributes and defenses,
 * attack splits, identity tags, domination counters, many persistent multipliers, and a stack of
 * weapon buffs with their visual effects. Weapon buffs start in AddWeaponBuffToStack, which pushes
 * a buff built from a status effect and ends the old top's effects. AddToWeaponBuffs then attaches
 * the top buff's effects to a weapon or to the character's hands. UpdateWeaponBuffVFXStack counts
 * the top buff down, pops expired buffs and reattaches the next one to the equipped weapons.
 * m_weaponBuffs and m_weaponBuffWeapons are shared by all of these and are updated in step, while
 * identity lists and data tables are built on first read and then cached.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SDK;
using System.ComponentModel;

namespace Game
{
	public partial class CharacterStats : SDK.CharacterStats
	{
		/// <summary>
		/// Abilities taken from others and kept for this character; StoredStolenAbilities returns
		/// this same list rather than a copy, so changes made through it land here.
		/// </summary>
		[Persistent]
        private List<GenericAbility> m_storedStolenAbilities = new List<GenericAbility>();

		public List<SDK.GenericAbility> OnInitAbilities = new List<SDK.GenericAbility>();

		#region Identity
		/// <summary>
		/// Static, so one value is shared by every CharacterStats instance, and assigning it on one
		/// character changes it for all; the same holds for the tuning values that follow.
		/// </summary>
		public static float PiercingDTReduction = 1.0f;
		public static float ModalRecoveryTime = 3.0f;
		public static float HealthLossPercentage = 0.25f;
		/// <summary>
		/// A 6 by 6 table that starts with every entry 0 and, being static, is shared by all
		/// characters.
		/// </summary>
		public static int[,] RaceAbilityAdjustment = new int[6, 6];

		/// <summary>
		/// -1 is the starting value and is not a valid list index.
		/// </summary>
		[UnityEngine.HideInInspector]
		[Persistent]
		public int ActiveModalAbilityIndex = -1;

		/// <summary>
		/// IdentityList parses this string: names are separated by ';', lower-cased, and leading
		/// spaces are trimmed when a separator is present.
		/// </summary>
		[Tooltip("Used with targeting and AI priority.")]
		[Persistent ]
		public string IdentifiesWith = string.Empty;

		[HideInInspector]
		[Persistent]
		public int BannerIconVariation = 1;

		/// <summary>
		/// Unity's Range attribute only limits the inspector slider; values assigned in code are
		/// not clamped to 0..MAX_ATTRIBUTE.
		/// </summary>
		[Range( 0, MAX_ATTRIBUTE )]
		[UnityEngine.TooltipAttribute( "" )]
		[Persistent]
		public int BaseResolve = 10;

		[Range( 0, MAX_ATTRIBUTE )]
		[UnityEngine.TooltipAttribute( "" )]
		[Persistent]
		public int BaseMight = 10;

		[Range( 0, MAX_ATTRIBUTE )]
		[UnityEngine.TooltipAttribute( "" )]
		[Persistent]
		public int BaseFinesse = 10;

		[Range( 0, MAX_ATTRIBUTE )]
		[UnityEngine.TooltipAttribute( "" )]
		[Persistent]
		public int BaseQuickness = 10;

		[Range( 0, MAX_ATTRIBUTE )]
		[UnityEngine.TooltipAttribute( "" )]
		[Persistent]
		public int BaseWits = 10;

		[Range( 0, MAX_ATTRIBUTE )]
		[UnityEngine.TooltipAttribute( "" )]
		[Persistent]
		public int BaseVitality = 10;

		[Range( 0, MAX_SPELLSLOTS )]
		[UnityEngine.TooltipAttribute( "" )]
		[Persistent]
		public int BaseSpellSlots = 1;

		public int BaseEnduranceDefense = 30;
		public int BaseWillDefense = 30;
		public int BaseMagicDefense = 30;
		
		public static SkillType [ ] WeaponSkills =
		{
			SkillType.One_Handed,
			SkillType.Dual_Wield,
			SkillType.Two_Handed,
			SkillType.Unarmed,
			SkillType.Bows,
			SkillType.Magical_Weapons,
			SkillType.Thrown
		};

		public static SkillType [ ] DefenseSkills =
		{
			SkillType.Parry,
			SkillType.Dodge,
			SkillType.Stealth,
			SkillType.Athletics,
			SkillType.Lore,
			SkillType.Performance
		};

		public static SkillType [ ] MagicSkills =
		{
			SkillType.Spell_Fire,
			SkillType.Spell_Frost,
			SkillType.Spell_Lightning,
			SkillType.Spell_Strengthen,
			SkillType.Spell_Weaken,
			SkillType.Spell_Frenzy,
			SkillType.Spell_Heal,
			SkillType.Spell_Fear,
			SkillType.Spell_Drain,
			SkillType.Spell_Hallucination,
			SkillType.Spell_Tidecasting,
			SkillType.Spell_Stone,
			SkillType.Spell_Gravity
		};

        public static DefenseCategory[] DefenseCategoryNPCPowerRanking = { DefenseCategory.Encounter_Trash, DefenseCategory.Encounter_Standard_D1, DefenseCategory.Encounter_Standard_D2, DefenseCategory.Encounter_Standard_D3, DefenseCategory.Encounter_Miniboss_D1, DefenseCategory.Encounter_Miniboss_D2, DefenseCategory.Companion_09, DefenseCategory.Encounter_Boss };

		/// <summary>
		/// As with the attributes, Range(1,3) constrains inspector editing only, so code can still
		/// set other values.
		/// </summary>
		[Persistent ]
		[Range(1,3)]
		public int AttackSplit_OneHanded = 1;
		[Range(1,3)]
		[Persistent ]
		public int AttackSplit_TwoHanded = 1;
		[Range(1,3)]
		[Persistent ]
		public int AttackSplit_DualWield = 1;
		[Range(1,3)]
		[Persistent ]
		public int AttackSplit_Staff = 1;
		[Persistent ]
		[Range(1,3)]
		public int AttackSplit_Unarmed = 1;
		[Persistent ]
		[Range(1,3)]
		public int AttackSplit_Bows = 1;
		[Range(1,3)]
		[Persistent ]
		public int AttackSplit_MagicWeapons = 1;

		/// <summary>
		/// Stack of weapon buffs. Only the top one shows effects and loses time, and the ones
		/// beneath keep their remaining duration unchanged until it expires.
		/// </summary>
		private Stack<WeaponBuff> m_weaponBuffs = new Stack<WeaponBuff>();
		/// <summary>
		/// Objects (weapons, or the character itself when unarmed) that currently carry the top
		/// buff's effects. AddToWeaponBuffs uses it to avoid attaching twice, and it is cleared
		/// whenever the top buff's effects end.
		/// </summary>
		private List<GameObject> m_weaponBuffWeapons = new List<GameObject>();
		/// <summary>
		/// Seeded with a zero for each key. InitBaseSkills overwrites entries by the integer value
		/// of each SkillType, and indexer assignment adds any key not seeded here; keys 31, 35 and
		/// 36 are not seeded.
		/// </summary>
		private Dictionary<int, int> m_baseSkills = new Dictionary<int, int> 
		{{1, 0}, {2, 0}, {3, 0}, {4, 0},
		 {5, 0}, {6, 0}, {7, 0}, {8, 0}, 
		 {9, 0}, {10, 0}, {11, 0}, {12, 0}, 
		 {13, 0}, {14, 0}, {15, 0}, {16, 0}, 
		 {17, 0}, {18, 0}, {19, 0}, {20, 0},
		 {21, 0}, {22, 0}, {23, 0}, {24, 0},
		 {25, 0}, {26, 0}, {27, 0}, {28, 0}, 
		 {29, 0}, {30, 0}, {32, 0}, {33, 0},
		 {34, 0}, {37, 0}};

		/// <summary>
		/// Same key set as m_baseSkills, each starting at 0.
		/// </summary>
		private Dictionary<int, int> m_skillsBonus = new Dictionary<int, int> 
		{{1, 0}, {2, 0}, {3, 0}, {4, 0},
		 {5, 0}, {6, 0}, {7, 0}, {8, 0}, 
		 {9, 0}, {10, 0}, {11, 0}, {12, 0}, 
		 {13, 0}, {14, 0}, {15, 0}, {16, 0}, 
		 {17, 0}, {18, 0}, {19, 0}, {20, 0},
		 {21, 0}, {22, 0}, {23, 0}, {24, 0},
		 {25, 0}, {26, 0}, {27, 0}, {28, 0}, 
		 {29, 0}, {30, 0}, {32, 0}, {33, 0},
		 {34, 0}, {37, 0}};
		#endregion

		#region Events
		public event GameInputEventHandle EventGainWound;
		public event GameInputEventHandle EventNoWounds;
		public event EventHandler OnAttackSplitChanged;
		public event EventHandler OnEngagement;
		public event EventHandler OnEngagedByOther;
		public event EventHandler OnEngagementBreak;
		public event EventHandler OnEngagementByOtherBroken;

        /// <summary>
        /// Static event, so subscribed handlers are shared across all characters and stay
        /// referenced until they are removed.
        /// </summary>
        public static event EventHandler s_OnCharacterStatsStart;

		public event EventHandler OnSkillIncreased;
		public event Action<AttributeScoreType, int> OnAttributeChanged;
		public event FatigueLevelChanged OnFatigueLevelChanged;
		#endregion
		#region T3 Variables
		[UnityEngine.HideInInspector]
		[Persistent]
		public float ShieldParryBonusRatio = 1.0f;
		[UnityEngine.HideInInspector]
		[Persistent]
		public float ShieldDodgeBonusRatio = 1.0f;
		[UnityEngine.HideInInspector]
		[Persistent]
		public float ShieldEnduranceBonusRatio = 1.0f;

		[Tooltip("Experience awarded to enemies stealthing around. Vermont awards integer exp so it's only possible to award whole numbers.")]
		[Persistent]
		public Dictionary<Guid, int> StealthExpAwarded = new Dictionary<Guid, int>();

		private float m_TargetHitPercent = -1f;

		[HideInInspector]
		[Persistent]
		public int[ ] SkillCategoryPoints = new int[ 5 ];

		/// <summary>
		/// Length 38 gives indices 0 through 37, which covers 37, the highest key in the skill
		/// dictionaries.
		/// </summary>
		[Persistent]
		private int[ ] m_skillXP = new int[ 38 ];

		private Guid m_cachedInstanceGUID = Guid.Empty;

		[UnityEngine.HideInInspector]
		[Persistent]
		public float HealthLossPercentMult = 1.0f;
		#endregion
		#region CharacterStuff
		[Persistent]
		public int Experience;

		[Persistent]
		public int Level = 1;

		/// <summary>
		/// Total experience that a level takes: none for level 1, and each level's step is 1000
		/// more than the one before it (1000, 3000, 6000, ...).
		/// </summary>
		public static int ExperienceNeededForLevel( int level )
		{
			return 500 * level * ( level - 1 );
		}

		/// <summary>
		/// Experience gained past the current level's threshold. For example, Level 3 needs 500*3*2
		/// = 3000, so Experience 4200 gives 1200; the result is negative if Experience is below the
		/// threshold for Level.
		/// </summary>
		public int ExperienceSinceLevelup
		{
			get
			{
				return Experience - ExperienceNeededForLevel( Level );
			}
		}

		public List<GenericAbility> StoredStolenAbilities
		{
			get
			{
				return m_storedStolenAbilities;
			}
		}

		public List<SDK.GenericAbility> ActiveAbilities = new List<SDK.GenericAbility>( );

		/// <summary>
		/// Builds a new list on each read from the ActiveAbilities marked Stealable. The 'as' cast
		/// yields null for an entry that is not of the GenericAbility type used here, and that null
		/// is still added.
		/// </summary>
		public IList<GenericAbility> StealableAbilities
		{
			get
			{
				List<GenericAbility> stealable = new List<GenericAbility>();

				for ( int i = 0; i < ActiveAbilities.Count; i++ )
				{
					if ( ActiveAbilities[ i ].Stealable)
					{
						stealable.Add( ActiveAbilities[ i ] as GenericAbility );
					}
				}
				return stealable;
			}
		}

		/// <summary>
		/// These read AttackData.Instance on every access, so a change there shows at once and
		/// nothing is cached here.
		/// </summary>
		public static float CritMultiplier
		{
			get { return AttackData.Instance.CritDamageMult; }
		}

		public static float GrazeMultiplier
		{
			get { return AttackData.Instance.GrazeDamageMult; }
		}

		public static float HitMultiplier
		{
			get { return AttackData.Instance.HitDamageMult; }
		}

		public static float ConsumableRecoveryTime
		{
			get { return AttackData.Instance.ConsumableCooldownTime; }
		}

		#region Identity
		/// <summary>
		/// False for an empty IdentifiesWith, since IdentityList then holds one empty string. True
		/// when splitting gives two or more entries, e.g. "human;" yields "human" and "" and counts
		/// as two.
		/// </summary>
		public bool UsesMultiplieIdentities
		{
			get
			{
				if ( IdentityList != null && IdentityList.Count > 1 )
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Built on first read and then returned as the same list. For example, "Human" gives
		/// "human" with no trimming in that branch, "Human; Bandit" gives "human" and "bandit", and
		/// "Human ;Bandit" gives "human " because only leading spaces are trimmed.
		/// </summary>
		private List<string> IdentityList
		{
			get
			{
				if ( m_identifiesList == null )
				{
					m_identifiesList = new List<string>();

					// An empty string yields a single empty entry rather than an empty list, so a
					// freshly built list holds at least one entry in every branch.
					if ( IdentifiesWith.Length <= 0 || IdentifiesWith == string.Empty )
					{
						m_identifiesList.Add( string.Empty );
					}
					else if ( !IdentifiesWith.Contains( ";" ) )
					{
						m_identifiesList.Add( IdentifiesWith.ToLower( ) );
					}
					else
					{
						var list = IdentifiesWith.Split( ';' );

						for ( int i = 0; i < list.Length; i++ )
						{
							m_identifiesList.Add( list[ i ].TrimStart( ' ' ).ToLower( ) );
						}
					}
				}

				return m_identifiesList;
			}
		}

		/// <summary>
		/// With ignoreFactionTags false, returns the cached IdentityList itself. Otherwise it
		/// returns a second cached list, copied once from IdentityList, with the listed faction
		/// names removed. Both results are the internal lists, so a caller that modifies one
		/// changes what later calls return.
		/// </summary>
		public List<string> GetIdentityList(bool ignoreFactionTags)
		{
			if ( !ignoreFactionTags )
			{
				return IdentityList;
			}


			if( m_identifiesListNoFactionTags == null )
			{
				m_identifiesListNoFactionTags = new List<string>(IdentityList);

				string[] factionTags = {"scarlet chorus", "disfavored", "bronze brotherhood", "unbroken", "vendrien guard", "forge bound", "binders", "beastmen", "bane" };
				// Walks backward so RemoveAt does not shift entries not yet visited; the break
				// stops comparing once an entry is removed, since index i no longer refers to it.
				for (int i = m_identifiesListNoFactionTags.Count -1; i >= 0; i--)
				{
					for(int j=0; j < factionTags.Length; j++)
					{	
						if ( m_identifiesListNoFactionTags[i].ToLower().Equals( factionTags[j] ))
						{
							m_identifiesListNoFactionTags.RemoveAt(i);
							break;
						}
					}
				}
			}

			return m_identifiesListNoFactionTags;
		}

		#endregion
		#region DominationStuff

		[Persistent]
		public bool WasDominated { get; set; }

		//The max number of units this character can dominate
		[Persistent]
		[Tooltip("The max number of units this character can dominate.")]
		public int DominationLimit = 1;

		/// <summary>
		/// Negative when CurrentDomination exceeds DominationLimit; e.g. a limit of 1 with one
		/// dominated unit gives 0.
		/// </summary>
		public int DominationSlotsRemaining
		{
			get
			{
				return DominationLimit - CurrentDomination;
			}
		}

		[UnityEngine.HideInInspector]
		[Persistent]
		public int CurrentDomination { get; set; }
		[UnityEngine.HideInInspector]
		[Persistent]
		public int CurrentPhase { get; set; }

		//The health percent you need to reach before domination clears itself
		[Persistent]
		[Tooltip("The health percent you need to reach before domination clears itself.")]
		public int DominationHealthLimit = 25;
		#endregion

		#region Baked
		[Persistent]
		[UnityEngine.HideInInspector]
		public float ScriptEventIndex
		{
			get;
			set;
		}
		#endregion
		private bool m_isPartyMember;

		public bool IsPartyMember
		{
			get { return m_isPartyMember; }
		}

		/// <summary>
		/// Unity's object truth test is false for null, so a Resources.Load that finds nothing (and
		/// returns null) is retried on every read until the asset loads.
		/// </summary>
		public TalentAutoLevelTable AutoLevelTalentsTable
		{
			get 
			{
				if (!m_autoLevelTalentsTable)
				{
					m_autoLevelTalentsTable = LoadAutoLevelTalentsTable();
				}
				return m_autoLevelTalentsTable;
			}
		}

		public AbilityProgressionTable AbilityProgressionTable
		{
			get
			{
				if (!m_abilityProgressionTable)
				{
					m_abilityProgressionTable = LoadAbilityProgressionTable();
				}
				return m_abilityProgressionTable;
			}
		}

		private TalentAutoLevelTable LoadAutoLevelTalentsTable( )
		{
			// The path is relative to a Resources folder; Resources.Load returns null when no
			// asset of this type exists there.
			return Resources.Load<TalentAutoLevelTable>( "Data/Tables/TalentAutoLevelTable" );
		}

		private AbilityProgressionTable LoadAbilityProgressionTable( )
		{
			return Resources.Load<AbilityProgressionTable>( "Data/Tables/AbilityProgressionTable" );
		}

		[HideInInspector]
		[Persistent]
		public float WeaponDamageMinMult = 1;
		[HideInInspector]
		[Persistent]
		public float BonusMeleeWeaponDamageMult = 1;
		[HideInInspector]
		[Persistent]
		public float BonusMeleeDamageMult = 1;
		[HideInInspector]
		[Persistent]
		public float BonusTwoHandedMeleeWeaponDamageMult = 1;
		[HideInInspector]
		[Persistent]
		public float BonusRangedWeaponDamageMult = 1;		
		[HideInInspector]
		[Persistent]
		public float BonusRangedWeaponCloseEnemyDamageMult = 1;

		/// <summary>
		/// One entry on the buff stack. The durations count down in UpdateWeaponBuffVFXStack,
		/// FXToApply lists the effects to attach, and ActiveFX records the spawned looping effects
		/// so they can be ended per object.
		/// </summary>
		public class WeaponBuff
		{
			/// <summary>
			/// Links a spawned looping effect to the object it was attached for, a weapon or the
			/// character, so RemoveFromWeaponBuffs can end only that object's effects.
			/// </summary>
			public class FXPair
			{
				public GameObject gameObject;
				public GameObject fxObject;

				public FXPair( GameObject gameObject, GameObject fxObject )
				{
					this.gameObject = gameObject;
					this.fxObject = fxObject;
				}
			}

			public float OriginalDuration;
			public float RemainingDuration;
			public string tag;
			public List<SDK.StatusEffectVisualEffect> FXToApply;
			public List<FXPair> ActiveFX;

			/// <summary>
			/// The proc that the tag names, ignoring case; None when it names none.
			/// </summary>
			public AttackData.WeaponProcProjectile.Procs GetProcType
			{
				get
				{
					foreach ( AttackData.WeaponProcProjectile.Procs proc in Enum.GetValues( typeof( AttackData.WeaponProcProjectile.Procs ) ) )
					{
						if ( string.Equals( proc.ToString( ), tag, StringComparison.OrdinalIgnoreCase ) )
						{
							return proc;
						}
					}
					return AttackData.WeaponProcProjectile.Procs.None;
				}
			}
		}

		public Equipment EquippedItems
		{
			get { return CachedEquipmentComponent( ); }
		}

		/// <summary>
		/// True whenever any buff is stacked, even one with no effects to show.
		/// </summary>
		public bool HasWeaponBuff
		{
			get
			{
				return ( ( m_weaponBuffs != null ) && ( m_weaponBuffs.Count > 0 ) );
			}
		}

		public bool HasWeaponBuffOnObject( GameObject go )
		{
			return m_weaponBuffWeapons.Contains( go );
		}

		/// <summary>
		/// Ends only the top buff's looping effects attached for this object, each with a 5 second
		/// end handler, and stops tracking the object. One-shot effects were never recorded and are
		/// not touched, and the backward loop keeps RemoveAt from skipping entries. Nothing happens
		/// when the object is untracked or the stack is empty.
		/// </summary>
		public void RemoveFromWeaponBuffs ( GameObject go )
		{
			if ( m_weaponBuffWeapons.Contains( go ) )
			{
				if ( ( m_weaponBuffs != null ) && ( m_weaponBuffs.Count > 0 ) )
				{
					var buff = m_weaponBuffs.Peek( );

					if ( ( buff.ActiveFX != null ) && ( buff.ActiveFX.Count > 0 ) )
					{
						for ( int i = buff.ActiveFX.Count - 1; i >= 0; i-- )
						{
							if ( buff.ActiveFX[ i ].gameObject == go )
							{
								GameUtilities.VFXHelper_ActivateEndVFXHandler( buff.ActiveFX[ i ].fxObject, 5.0f, true );
								buff.ActiveFX.RemoveAt( i );
							}
						}
					}
	
					m_weaponBuffWeapons.Remove( go );
				}
			}
		}

		/// <summary>
		/// Attaches the top buff's effects to one object. Nothing happens when the stack is empty,
		/// the buff has no effects, there is no Equipment component, or the object already carries
		/// them. The object is recorded before attaching, so it counts as buffed even if no effect
		/// ends up spawned.
		/// </summary>
		public void AddToWeaponBuffs( GameObject go )
		{
			if ( m_weaponBuffs.Count > 0 )
			{
				var buff = m_weaponBuffs.Peek( );

				if ( ( buff.FXToApply != null ) && ( buff.FXToApply.Count > 0 ) && ( EquippedItems != null ) )
				{
					var abm = GetComponent< AnimationBoneMapper >( );

					if ( go != null )
					{
						if ( m_weaponBuffWeapons.Contains( go ) )
						{
							return;
						}
	
						m_weaponBuffWeapons.Add( go );
	
						// The character's own object stands for bare hands, so the effects go on
						// both hand bones.
						if ( go == gameObject )
						{
							AttachWeaponBuff( buff, abm[ go, SDK.AttackBase.EffectAttachType.LeftHand ], go );
							AttachWeaponBuff( buff, abm[ go, SDK.AttackBase.EffectAttachType.RightHand ], go );
						}
						else
						{
							// Several mount types can map to the same transform; remembering the
							// ones already used keeps an effect from being spawned twice on one
							// bone.
							var transformList = new List<Transform>();
							for ( SDK.AttackBase.EffectAttachType i = SDK.AttackBase.EffectAttachType.FIRSTWEAPONMOUNT; i <= SDK.AttackBase.EffectAttachType.LASTWEAPONMOUNT; i++ )
							{
								var t = abm[ go, i ];
								if ( !transformList.Contains( t ) )
								{
									AttachWeaponBuff( buff, t, go );
									transformList.Add( t );
								}
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Spawns each effect whose attach point is FIRSTWEAPONMOUNT or later on transform t, and
		/// skips a null transform where no bone was found. Start effects are launched once and not
		/// tracked. Looping effects are stored in ActiveFX with parent so they can be ended later.
		/// </summary>
		private void AttachWeaponBuff( WeaponBuff buff, Transform t, GameObject parent )
		{
			if ( t == null )
			{
				return;
			}


			for ( int j = 0; j < buff.FXToApply.Count; j++ )
			{
				if ( buff.FXToApply[ j ].AttachPoint >= SDK.AttackBase.EffectAttachType.FIRSTWEAPONMOUNT )
				{
					if ( buff.ActiveFX == null )
					{
						buff.ActiveFX = new List<WeaponBuff.FXPair>( );
					}
	
					if ( buff.FXToApply[ j ].EventType == SDK.StatusEffectVisualEffect.EffectEventType.OnEffectStart )
					{
						SDK.GameUtilities.LaunchEffect( buff.FXToApply[ j ].VisualEffect, 1.0f, t );
					}
					else if ( buff.FXToApply[ j ].EventType == SDK.StatusEffectVisualEffect.EffectEventType.LoopingEffect )
					{
						buff.ActiveFX.Add
						(
							new WeaponBuff.FXPair( parent, SDK.GameUtilities.LaunchLoopingEffect( buff.FXToApply[ j ].VisualEffect, 1.0f, t ) )
						);
					}
				}
			}
		}

		/// <summary>
		/// Stack.Peek throws InvalidOperationException on an empty stack, so read this only while
		/// HasWeaponBuff is true.
		/// </summary>
		public AttackData.WeaponProcProjectile.Procs GetWeaponBuffType
		{
			get
			{
				return m_weaponBuffs.Peek( ).GetProcType;
			}
		}

		/// <summary>
		/// Builds a buff from the status effect's duration, tag and VFX list, using an empty list
		/// when the VFX list is null, and pushes it as the new top. The old top's effects are ended
		/// first, which also clears the tracked objects. The new buff's effects are not attached
		/// here; they appear once AddToWeaponBuffs runs for each object. A null status effect is
		/// ignored.
		/// </summary>
		public void AddWeaponBuffToStack( StatusEffect se )
		{
			if ( se != null )
			{
				List<SDK.StatusEffectVisualEffect> list = null;

				if ( se.GameParams.VFXList != null )
				{
					list = se.GameParams.VFXList.ToList( );
				}

				var buff = new CharacterStats.WeaponBuff( );
				buff.OriginalDuration = se.Duration;
				buff.RemainingDuration = se.Duration;
				buff.tag = se.GameParams.Tag;

				buff.FXToApply = new List<SDK.StatusEffectVisualEffect>( );

				for ( int j = 0; list != null && j < list.Count; j++ )
				{
					buff.FXToApply.Add( list[ j ] );
				}
					
				if ( m_weaponBuffs.Count > 0 )
				{
					RemoveCurrentWeaponBuffVFX( m_weaponBuffs.Peek() );
				}

				m_weaponBuffs.Push( buff ); 
			}
		}

		#region Cached Components
		private Equipment m_equipment;

		/// <summary>
		/// Fetches Equipment once and reuses it. Unity's == null is also true for a destroyed
		/// component, and when none is found GetComponent runs again on the next call.
		/// </summary>
		public Equipment CachedEquipmentComponent()
		{
			if ( m_equipment == null )
			{
				m_equipment = GetComponent<Equipment>();
			}

			return m_equipment;
		}
		#endregion

		/// <summary>
		/// Counts down only the top buff. When it expires, it is popped and its effects ended, and
		/// its original duration plus the overrun is taken off the buffs beneath, popping each that
		/// reaches zero. For example, a top buff with OriginalDuration 10 ending at -0.5 gives
		/// 10.5: a buff beneath with 30 left keeps 19.5, while one with 8 left is popped too.
		/// </summary>
		public void UpdateWeaponBuffVFXStack( float deltaTime )
		{

			if ( ( m_weaponBuffs != null ) && ( m_weaponBuffs.Count > 0 ) )
			{
				m_weaponBuffs.Peek( ).RemainingDuration -= deltaTime;

				if ( m_weaponBuffs.Peek( ).RemainingDuration <= 0 )
				{
					var buff = m_weaponBuffs.Pop();
					RemoveCurrentWeaponBuffVFX( buff );

					float savedDiff = ( buff.OriginalDuration ) + System.Math.Abs( buff.RemainingDuration );

					while ( m_weaponBuffs.Count > 0 )
					{
						m_weaponBuffs.Peek().RemainingDuration -= savedDiff;
						if ( m_weaponBuffs.Peek().RemainingDuration <= 0 )
						{
							// Buffs below the top had their effects ended when a new buff was
							// pushed over them, so popping them needs no effect cleanup.
							m_weaponBuffs.Pop();

						}
						else
						{
							break;
						}
					}

					// Reattaching is needed because RemoveCurrentWeaponBuffVFX cleared the tracked
					// objects. The character itself is used when no weapon is equipped, and with
					// an empty stack AddToWeaponBuffs does nothing.
					if ( EquippedItems != null )
					{
						if ( EquippedItems.PrimaryWeapon != null )
						{
							this.AddToWeaponBuffs(EquippedItems.PrimaryWeapon.gameObject);
						}
						if ( EquippedItems.SecondaryWeapon != null )
						{
							this.AddToWeaponBuffs(EquippedItems.SecondaryWeapon.gameObject);
						}
						if ( EquippedItems.PrimaryWeapon == null && EquippedItems.SecondaryWeapon == null )
						{
							this.AddToWeaponBuffs(this.gameObject);
						}
					}
				}
			}
		}

		/// <summary>
		/// Ends each looping effect of the buff with a 5 second end handler and untracks its
		/// object. ActiveFX is set to null, so the next AttachWeaponBuff starts a new list.
		/// </summary>
		private void RemoveCurrentWeaponBuffVFX( WeaponBuff buff )
		{
			if ( ( buff.ActiveFX != null ) && ( buff.ActiveFX.Count > 0 ) )
			{
				for ( int i = buff.ActiveFX.Count - 1; i >= 0; i-- )
				{
					m_weaponBuffWeapons.Remove( buff.ActiveFX[ i ].gameObject );
					GameUtilities.VFXHelper_ActivateEndVFXHandler( buff.ActiveFX[ i ].fxObject, 5.0f, true );
				}

				buff.ActiveFX = null;
			}

			// Objects that got only one-shot effects, or none, have no entry in ActiveFX: they are
			// let go as well, as only this buff was on them.
			m_weaponBuffWeapons.Clear( );
		}
		#endregion

		#region BaseSkillStuff

		/// <summary>
		/// Rewrites every entry from the skill fields on each read and returns the live dictionary,
		/// so writes made through it are replaced by the next read.
		/// </summary>
		public Dictionary<int, int> BaseSkills
		{
			get
			{
				InitBaseSkills();

				return m_baseSkills;
			}
		}

		private void InitBaseSkills( )
		{
			m_baseSkills[ ( int )SkillType.Stealth ] = StealthSkill;
			m_baseSkills[ ( int )SkillType.Athletics ] = AthleticsSkill;
			m_baseSkills[ ( int )SkillType.Lore ] = LoreSkill;
			m_baseSkills[ ( int )SkillType.Mechanics ] = MechanicsSkill;
			m_baseSkills[ ( int )SkillType.One_Handed ] = OneHandedSkill;
			m_baseSkills[ ( int )SkillType.Dual_Wield ] = DualWieldSkill;
			m_baseSkills[ ( int )SkillType.Two_Handed ] = TwoHandedSkill;
			m_baseSkills[ ( int )SkillType.Staff ] = StaffSkill;
			m_baseSkills[ ( int )SkillType.Unarmed ] = UnarmedSkill;
			m_baseSkills[ ( int )SkillType.Bows ] = BowsSkill;
			m_baseSkills[ ( int )SkillType.Magical_Weapons ] = MagicalWeaponSkill;
			m_baseSkills[ ( int )SkillType.Light_Armor ] = LightArmorSkill;
			m_baseSkills[ ( int )SkillType.Heavy_Armor ] = HeavyArmorSkill;
			m_baseSkills[ ( int )SkillType.Parry ] = ParrySkill;
			m_baseSkills[ ( int )SkillType.Dodge ] = DodgeSkill;
			m_baseSkills[ ( int )SkillType.Engagement ] = EngagementSkill;
			m_baseSkills[ ( int )SkillType.Protection ] = ProtectionSkill;
			m_baseSkills[ ( int )SkillType.Spell_Fire ] = Spell_FireSkill;
			m_baseSkills[ ( int )SkillType.Spell_Frost ] = Spell_FrostSkill;
			m_baseSkills[ ( int )SkillType.Spell_Lightning ] = Spell_LightningSkill;
			m_baseSkills[ ( int )SkillType.Spell_Acid ] = Spell_AcidSkill;
			m_baseSkills[ ( int )SkillType.Spell_Strengthen ] = Spell_StrengthenSkill;
			m_baseSkills[ ( int )SkillType.Spell_Weaken ] = Spell_WeakenSkill;
			m_baseSkills[ ( int )SkillType.Spell_Frenzy ] = Spell_FrenzySkill;
			m_baseSkills[ ( int )SkillType.Spell_Heal ] = Spell_HealSkill;
			m_baseSkills[ ( int )SkillType.Spell_Fear ] = Spell_FearSkill;
			m_baseSkills[ ( int )SkillType.Spell_Drain ] = Spell_DrainSkill;
			m_baseSkills[ ( int )SkillType.Spell_Hallucination ] = Spell_HallucinationSkill;
			m_baseSkills[ ( int )SkillType.Spell_SpiritCall ] = Spell_SpiritCallSkill;
			m_baseSkills[ ( int )SkillType.Spell_Tidecasting ] = Spell_TidecastingSkill;
			m_baseSkills[ ( int )SkillType.Spell_Gravity ] = Spell_GravitySkill;
			m_baseSkills[ ( int )SkillType.Spell_Stone ] = Spell_StoneSkill;
			m_baseSkills[ ( int )SkillType.Performance ] = PerformanceSkill;
			m_baseSkills[ ( int )SkillType.Thrown ] = ThrownSkill;
		}

		#endregion

		#region BonusSkillStuff

		private Dictionary<int, float> m_skillsPartyXPMult = new Dictionary<int, float>();

		#endregion

		#region Stance

		[Persistent]
		private int m_currentStanceAnim = 1;

		#endregion

		#region Health

		[UnityEngine.HideInInspector]
		[Persistent]
		public List<float> DelayUnconsciousnessTimes = new List<float>();

		#endregion

		#region Combat Stuff

		[TooltipAttribute( "Determines the range a creature can detect a stealth enemy or someone stealing from containers" )]
		public PerceptionAdjustment PerceptionType = PerceptionAdjustment.Normal;

		[Persistent]
		private int m_disarmedIndex = -1;

		[Persistent]
		private float m_chaosBlastDamageMultiplier = 1.0f;

		[UnityEngine.HideInInspector]
		[Persistent]
		public float HostileEffectDurationMultiplier = 1;

		[UnityEngine.HideInInspector]
		[Persistent]
		public float HostileAOEDamageMultiplier = 1;

		#endregion

		#region SimChangedStuff

		[Persistent]
		[Tooltip( "The base amount of time this character must wait to perform another action. Affects m_recoveryTimer." )]
		public float PersonalCooldown = 1.0f;

		[HideInInspector]
		[Persistent]
		public float PersonalCooldownMult = 1.0f;

		[HideInInspector]
		[Persistent]
		public float PersonalCooldownInverseHealthMultBase = 1.0f;

		[HideInInspector]
		[Persistent]
		public int AttackerToHitRollOverride = -1;

		[HideInInspector]
		[Persistent]
		public int EnemiesNeededToFlank = 2;

		[HideInInspector]
		[Persistent]
		public float StunDurationMult = 1;

		[HideInInspector]
		[Persistent]
		public float KnockDownDurationMult = 1;

		[HideInInspector]
		[Persistent]
		public float DOTTickMult = 1;

		[HideInInspector]
		[Persistent]
		public float FinishingBlowDamageMult = 1;

		[HideInInspector]
		[Persistent]
		public float ZealousAuraRadiusMult = 1;
				
		[HideInInspector]
		[Persistent]
		public float NegMoveTickMult = 1;

		[HideInInspector]
		[Persistent]
		public float FocusGainMult = 1;

		[HideInInspector]
		[Persistent]
		public float PoisonTickMult = 1;

		[HideInInspector]
		[Persistent]
		public float DiseaseTickMult = 1;

		[HideInInspector]
		[Persistent]
		public float StalkersLinkDamageMult = 1;

		[HideInInspector]
		[Persistent]
		public float ChanterPhraseRadiusMult = 1;

		[HideInInspector]
		[Persistent]
		public float BonusHealMult = 1;

		[HideInInspector]
		[Persistent]
		public float AoERadiusMult = 1;

		[HideInInspector]
		[Persistent]
		public float FrenzyDurationMult = 1;

		[HideInInspector]
		[Persistent]
		public float ProneDurationMult = 1;

		[HideInInspector]
		[Persistent]
		public float WildstrikeDamageMult = 1;

		[Tooltip( "Increases regular attack speed if you are dual wielding not including abilities." )]
		[HideInInspector]
		[Range( 0.01f, 5f )]
		public float DualWieldAttackSpeedMultiplier = 1;

		[HideInInspector]
		[Persistent]
		[Tooltip( "Increases consumables duration or effectiveness." )]
		public float PotionEffectiveness = 1;

		[HideInInspector]
		[Persistent]
		[Range( 0, 9999 )]
		public float TrapDamageOrDurationMult = 1;

		[HideInInspector]
		[Persistent]
		public float MaxHealthMultiplier = 1;

		[HideInInspector]
		[Persistent]
		public float MaxHealthWoundMultiplier = 1;

		[HideInInspector]
		[Persistent]
		public float WoundSkillBonusMultiplier = 1;

		[UnityEngine.HideInInspector]
		[Persistent]
		public float ModifiedPerceptionDistanceMult = 1;

		[HideInInspector]
		[Persistent]
		public bool CanDualWield = true;

		[HideInInspector]
		[Persistent]
		public bool CanEquipMagicStaff = true;

		[HideInInspector]
		[Persistent]
		public bool CanEquipBow = true;

		[HideInInspector]
		[Persistent]
		public bool[ ] DisallowedSlots = new bool[ 15 ];

		[UnityEngine.RangeAttribute( 0, 9999 )]
		[Persistent]
		public int EngageableEnemyCount = 1;

		[HideInInspector]
		[Persistent]
		public bool CanBePushed = true;

		[HideInInspector]
		[Persistent]
		public float AfflictionCastDurationMultiplier = 1;

		[HideInInspector]
		[Persistent]
		public float IncomingAfflictionDurationMultiplier = 1;
		#endregion

		#region Damage Mitigation
		[HideInInspector]
		[Persistent]
		[Range( 0, 9999 )]
		public float PhysicalDefenseBonusMultiplier = 1;

		[HideInInspector]
		[Persistent]
		[Range( 0, 9999 )]
		public float EnduranceDefenseBonusMultiplier = 1;

		[HideInInspector]
		[Persistent]
		[Range( 0, 9999 )]
		public float WillDefenseBonusMultiplier = 1;

		[HideInInspector]
		[Persistent]
		[Range( 0, 9999 )]
		public float SpiritDefenseBonusMultiplier = 1;

		#endregion

		#region CustomSpell Difficulty
		[Persistent]
		[HideInInspector]
		private float m_customSpellDifficultyMultiplier = 1.0f;
		#endregion
		
		#region Talents

		private List<GenericAbility> m_cachedModalAbilities = new List<GenericAbility>( );

		[Persistent]
		public List<GenericTalent> Talents = new List<GenericTalent>();

		private System.ComponentModel.BindingList<GenericTalent> m_talents = new System.ComponentModel.BindingList<GenericTalent>();

		#endregion

		#region Auras
		[HideInInspector]
		public List< SDK.StatusEffect > AurasAffectingMeReadOnly = new List< SDK.StatusEffect >();
		#endregion
		#region Temp Shields

		[Persistent]
		private float[] m_damageThreshold = new float[14];

		[Persistent]
		private float[] m_damageReduction = new float[14];

		#endregion

		#region NumericalDamageAdjustments
		[Persistent]
		private float[] m_bonusDamage = new float[8];

		[Persistent]
		private float[] m_bonusDamagePerType = new float[8];

		[Persistent]
		private float[] m_bonusDamagePerRace = new float[6];

		[Persistent]
		private List<UnityEngine.GameObject> m_redirectSourceVFX = new List<UnityEngine.GameObject>();

		[Persistent]
		private List<UnityEngine.GameObject> m_redirectTargetVFX = new List<UnityEngine.GameObject>();

		#endregion

		#region SpellCasting
		[HideInInspector]
		[Persistent]
		private int[ ] m_spellCastCount = new int[ 6 ];

		[HideInInspector]
		[Persistent]
		private int[ ] m_spellCastBonus = new int[ 6 ];
		#endregion

		#region Invisibility
		public enum InvisMode
		{
		}

		private List<CharacterStats.InvisMode> m_invisMap = new List<CharacterStats.InvisMode>();
		#endregion

		#region modalTimers
		[Persistent]
		private float[] m_modalCooldownTimer = new float[7];
		#endregion

		#region KnowledgeStuff
		/// <summary>
		/// Both bit arrays start with every bit false; DefensesKnown has 4 bits and DTsKnown 8.
		/// </summary>
		public System.Collections.BitArray DefensesKnown = new System.Collections.BitArray( 4 );
		public System.Collections.BitArray DTsKnown = new System.Collections.BitArray( 8 );
		#endregion

		private List<StatusEffect> m_tempEffectRemovers = new List<StatusEffect>();

		public float m_PerceptionDistanceMult = 1.0f;

		#region Stealth Exp Awarded
		/// <summary>
		/// Static, so one set is shared by all characters rather than kept per character.
		/// </summary>
		private static HashSet<GameObject> s_EnemiesSpottedInStealth = new HashSet<GameObject>();
		#endregion

	}
}
