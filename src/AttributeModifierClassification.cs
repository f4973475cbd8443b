/// <summary>
/// Kind of attribute a buff or debuff changes; each kind has its own marker.
/// </summary>
public enum AttributeModifierClassification
{
	Attack,
	Defense,
	Speed
}
