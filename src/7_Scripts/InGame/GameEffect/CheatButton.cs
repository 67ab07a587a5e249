/// <summary>
/// Toggles the player's Unkillable flag when clicked, then sends CloseDialog upwards so an
/// enclosing dialog can close.
/// </summary>
public class CheatButton : UnityEngine.MonoBehaviour {
    public enum CheatType {
        Invincible, // 무적
	}
	
	public CheatType cheatType;
	
	void OnClick() {
		switch(cheatType) {
		case CheatType.Invincible:
			UnityEngine.GameObject _player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
			_player.GetComponent<DamageInfo>().Unkillable = !_player.GetComponent<DamageInfo>().Unkillable;
            break;
        }

        SendMessageUpwards("CloseDialog");
	}
}
