// 이번 게임의 스테이지 번호 (워프로 시작하면 워프한 스테이지부터)
public class GameStageIndex
{
	int mIndex;
	bool mIsWarp;

	public void SetWarp(int index)
	{
		mIndex = index;
		mIsWarp = true;
	}
}
