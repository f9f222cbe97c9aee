public static class TSend_Cmd
{
	// The login reply sets the owner.
	public static bool Is_Login()
	{
		return TUsers.Instance.Owner != null;
	}
}
