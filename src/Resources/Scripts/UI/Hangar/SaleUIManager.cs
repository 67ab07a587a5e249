using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one sale percent per plane type. Adding a type that is already present overwrites its
/// percent.
/// </summary>
public class SaleUIManager {
	// 할인중인 메인 전투기 목록
	private Dictionary<MAIN_PLANE_TYPE, int> _SaleMainPlanes = new Dictionary<MAIN_PLANE_TYPE, int>();
	// 할인중인 서브 전투기 목록
	private Dictionary<SUB_TYPE, int> _SaleSubPlanes = new Dictionary<SUB_TYPE, int>();
	
	
	// 할인중인 메인 전투기 - 추가
	public void AddSaleMainPlane(MAIN_PLANE_TYPE type, int salePersent)
	{
		if(true == _SaleMainPlanes.ContainsKey(type))
		{
			_SaleMainPlanes[type] = salePersent;
		}
		else
		{
			_SaleMainPlanes.Add(type, salePersent);
		}
	}
	
	// 할인중인 메인 전투기 - 검색
	public int FindSaleMainPlane(MAIN_PLANE_TYPE type)
	{
		if(true == _SaleMainPlanes.ContainsKey(type))
		{
			return _SaleMainPlanes[type];
		}
		
		// 0 means not on sale, so a stored 0 reads the same as a missing entry.
		return 0;
	}
	
	// 할인중인 메인 전투기 - 삭제
	public void RemoveSaleMainPlane(MAIN_PLANE_TYPE type)
	{
		// Removing a type that is not present does nothing.
		if(true == _SaleMainPlanes.ContainsKey(type))
		{
			_SaleMainPlanes.Remove(type);
		}
	}
	
	// 할인중인 서브 전투기 - 추가
	public void AddSaleSubPlane(SUB_TYPE type, int salePersent)
	{
		// As with main planes, adding a type again replaces its percent.
		if(true == _SaleSubPlanes.ContainsKey(type))
		{
			_SaleSubPlanes[type] = salePersent;
		}
		else
		{
			_SaleSubPlanes.Add(type, salePersent);
		}
	}
	
	// 할인중인 서브 전투기 - 검색
	public int FindSaleSubPlane(SUB_TYPE type)
	{
		if(true == _SaleSubPlanes.ContainsKey(type))
		{
			return _SaleSubPlanes[type];
		}
		
		// 0 means the sub plane is not on sale.
		return 0;
	}
	
	// 할인중인 서브 전투기 - 삭제
	public void RemoveSaleSubPlane(SUB_TYPE type)
	{
		if(true == _SaleSubPlanes.ContainsKey(type))
		{
			_SaleSubPlanes.Remove(type);
		}
	}
		
}
