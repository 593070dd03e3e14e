namespace Renrorio.MapData
{
	/// <summary>
	/// The 21 real creatures are numbered 0 to 20 (SpiritWorld indexes its stats by them); every
	/// other name is a second name of one of them or lies outside that range.
	/// </summary>
	public enum CreatureTypes
	{
		PlayerOne = 0,
		Shaedu = 1,
		Aeox = 2,
		Bloodfire = 3,
		Rat = 4,
		BossRat = 5,
		ScaryRat = 6,
		Bat = 7,
		BossBat = 8,
		ScaryBat = 9,
		Zombie = 10,
		BossZombie = 11,
		ScaryZombie = 12,
		Reaper = 13,
		BossReaper = 14,
		ScaryReaper = 15,
		ScorpionRat = 16,
		MotherBat = 17,
		SeekerZombie = 18,
		MimicReaper = 19,
		Merchant = 20,

		Wizard = PlayerOne,
		Archer = Shaedu,
		Tank = Aeox,
		Bomber = Bloodfire,
		Kyra = Shaedu,
		Melvin = Aeox,
		Khat = Bloodfire,
		EnemyDeathReaper = ScaryReaper,

		Wraith = 21,
		/// <summary>
		/// No creature at all.
		/// </summary>
		None = -1,
		Undefined = None
	}
}
