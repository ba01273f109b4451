namespace ojxzz;

public static class pnmbt
{
	public const string ntams = "";
}
