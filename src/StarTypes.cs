/// <summary>
/// Who a star counts for: a Star counts toward numOfStars, a Player1Star or Player2Star only for
/// that player, and a CombinedStar for whichever player collects it.
/// </summary>
public enum StarTypes {
	Star,
	Player1Star,
	Player2Star,
	CombinedStar
}
