namespace Game
{
	/// <summary>
	/// Skill ids, in the order of the skill fields of CharacterStats. 31, 35 and 36 are not used.
	/// </summary>
	public enum SkillType
	{
		Stealth = 1,
		Athletics,
		Lore,
		Mechanics,
		One_Handed,
		Dual_Wield,
		Two_Handed,
		Staff,
		Unarmed,
		Bows,
		Magical_Weapons,
		Light_Armor,
		Heavy_Armor,
		Parry,
		Dodge,
		Engagement,
		Protection,
		Spell_Fire,
		Spell_Frost,
		Spell_Lightning,
		Spell_Acid,
		Spell_Strengthen,
		Spell_Weaken,
		Spell_Frenzy,
		Spell_Heal,
		Spell_Fear,
		Spell_Drain,
		Spell_Hallucination,
		Spell_SpiritCall,
		Spell_Tidecasting,
		Spell_Gravity = 32,
		Spell_Stone,
		Performance,
		Thrown = 37
	}
}
