/// <summary>
/// Two-value yes/no enum; Yes has value 0 and No has value 1.
/// </summary>
public enum AN_Bool
{
	Yes,
	No
}
