/// <summary>
/// One lazily made shared instance keeps the logged-in user; Hints reads Owner.Hints, throwing
/// while Owner is null.
/// </summary>
public class TUser
{
	public string Id;
	public int Hints;
}
public class TUsers
{
	private static TUsers FInstance = null;
	public static TUsers Instance {
		get
		{
			if (FInstance == null) {
				FInstance = new TUsers();
			}
			return FInstance;
		}
	}
	// Null until the login reply.
	public TUser Owner = null;
	public int Hints {
		get { return Owner.Hints; }
	}
}
