namespace ojxzz;

public class ytzzk
{
	public wbeek? bimeq { get; set; }
}
