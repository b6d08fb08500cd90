/// <summary>
/// What a news gives when it is clicked: Value added to (IsAccumulative) or put in place of the
/// saved value Key.
/// </summary>
public class Prize {
	public string	Key				{get; set;}
	public int		Value			{get; set;}
	public bool		IsAccumulative	{get; set;}
}
