/// <summary>
/// A value kept for the running session: not valid until one is assigned, and then read as the
/// value itself. Unassigned it reads as the default of T.
/// </summary>
public struct SessionVariable<T>
{
	private T value;
	private bool isValid;

	public SessionVariable(T value)
	{
		this.value = value;
		isValid = true;
	}

	public T Value
	{
		get { return value; }
	}

	public bool IsValid
	{
		get { return isValid; }
	}

	public static implicit operator SessionVariable<T>(T value)
	{
		return new SessionVariable<T>(value);
	}

	public static implicit operator T(SessionVariable<T> variable)
	{
		return variable.value;
	}
}
