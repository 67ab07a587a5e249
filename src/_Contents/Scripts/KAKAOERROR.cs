/// <summary>
/// Kakao error kinds; LOGOUT is the only member, so its value is 0.
/// </summary>
public enum KAKAOERROR
{
	LOGOUT,
}
