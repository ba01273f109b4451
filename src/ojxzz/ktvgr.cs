namespace ojxzz;

public interface ktvgr
{
	bool wmnts(eyqqs proposedUserState);
}
