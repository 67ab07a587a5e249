using System;
using LitJson;

// NetModuleMgr 의 패킷 직렬화 : 요청 패킷을 JSON 문자열로 만든다.
public static class DataSerializator
{
	public static string Serialize<T>( T obj_data )
	{
		return JsonMapper.ToJson( obj_data );
	}
}
