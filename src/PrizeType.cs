public enum PrizeType
{
	Gold,
	Gems,
	Resource,
	Hero,
	Rune
}
