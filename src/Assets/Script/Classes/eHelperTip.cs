/*
 * Eighteen tip ids, from MSG_HepTxt1 = 0 to MSG_HepTxt18 = 17, each one below its suffix.
 */
using UnityEngine;

public enum eHelperTip
{
	MSG_HepTxt1 = 0,
	MSG_HepTxt2,
	MSG_HepTxt3,
	MSG_HepTxt4,
	MSG_HepTxt5,
	MSG_HepTxt6,
	MSG_HepTxt7,
	MSG_HepTxt8,
	MSG_HepTxt9,
	MSG_HepTxt10,
	MSG_HepTxt11,
	MSG_HepTxt12,
	MSG_HepTxt13,
	MSG_HepTxt14,
	MSG_HepTxt15,
	MSG_HepTxt16,
	MSG_HepTxt17,
	MSG_HepTxt18,

	/// <summary>
	/// MSG_MAX = 18 equals the number of tips above it.
	/// </summary>
	MSG_MAX,
}
