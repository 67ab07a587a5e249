using UnityEngine;

public class InviteScrollMng : ScrollViewMng
{
	public int start;			// 그려진 첫 항목 번호
	public int drawHeight;		// 그려진 마지막 항목 다음 번호

	// 스크롤을 처음 위치로 되돌린다.
	public void InitDrawHeight()
	{
		ResetPosition();
	}
}
