using UnityEngine;

public enum SUBJECT_TYPE
{
	Subject0,
	Subject1,
	Subject2,
	Subject3,
	Subject4,
	Subject5,
	Subject6,
	Subject7,
}
