namespace ZensaRex.Warriors
{
	/// <summary>
	/// The server's account of a player-versus-player fight: the points it gave and the player's
	/// score before and after.
	/// </summary>
	public sealed class PVPFightResponseDTO : IResponseDTO
	{
		public sealed class Reward
		{
			public float Base;
			public float DifficultyModifier;
			public float EventMultiplier = 1f;
			public float TeamCompositionBonus;
			public float CrowdSpecialBonus;
		}

		public sealed class PointCalculation
		{
			public Reward PreFightReward = new Reward();
			public Reward PostFightReward = new Reward();
		}

		public sealed class Score
		{
			public int Points;
			public int Rank;
		}

		public sealed class Scores
		{
			public Score Before = new Score();
			public Score After = new Score();
		}

		public PointCalculation YourPointCalc = new PointCalculation();
		public Scores YourScore = new Scores();
	}
}
