/// <summary>
/// Pairs a user's score record with friend data; the user ID is taken from the score.
/// </summary>
public class UserScoreInfo
{
	public ScoreData score;
	public FriendData friend;
	
	public string GetUserID()
	{
		return score.Id;
	}
	
	public bool IsPlayer()
	{
		return GetUserID() == Global.Player.UserID;
	}
}
