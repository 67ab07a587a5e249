/*
 * Holds a guest's play date and play count as plain fields with no behavior.
 */
using UnityEngine;
using System;

public class GuestGameData
{
	public DateTime PlayDate;
	public int PlayCount;
	
	public GuestGameData()
	{
	    
	}
}
