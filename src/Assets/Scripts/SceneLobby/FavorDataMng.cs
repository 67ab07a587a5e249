/// @brief 로컬 즐겨찾기에서 관리하는 소스
using UnityEngine;

/// <summary>
/// A three-slot favourites table of main-ship indexes, where -1 marks an empty slot and the slot
/// number is the favourite position. SaveData, ClearData and IsFavorData store it under the keys
/// FavorList_0 to FavorList_2 through DataSerializeMgr.
/// </summary>
public class FavorDataMng {
    private const int Max_Favor = 3;
    private int[] containerArr = new int[Max_Favor]; 

    public FavorDataMng()
    {
        ResetFavor();
    }

    // Get index
    public int[] GetDataArr()
    {
        // Returns the live array, so changes by the caller alter the table; RefreshArray swaps in
        // a new array, which leaves earlier references stale.
        return containerArr;
    }

    // Set index
    public int SetFavor(int index) { 
        // Uses the first empty slot: [5,-1,-1] puts the index in slot 1 and returns 1. A full
        // table returns -1, and an index already present is not checked, so it can fill two slots.
        int count = FindEmptyFavorCount();
        if(count == -1)
        {
            return -1;
        }

        containerArr[count] = index;

        return count;
    }

    // Set index with count
    public void SetFavor(int count, int index)
    { 
        // A slot number outside 0 to 2 is ignored.
        if(count < 0 || count >= Max_Favor)
        {
            return;
        }

        containerArr[count] = index;
    }

    // Remove index
    public int RemoveFavor(int index) {
        // Only the first slot holding the index is cleared.
        int count = FindFavorCount(index);
        if(count != -1)
        {
            containerArr[count] = -1;
            return count;
        }
        return -1;
    }

    // Reset
    public void ResetFavor()
    {
        for (int i = 0; i < Max_Favor; i++) {
            containerArr[i] = -1;
        }
    }

    // Find Count
    public int FindFavorCount(int index)
    {
        for (int i = 0; i < Max_Favor; i++)
        {
            if (containerArr[i] == index)
            {
                return i;
            }
        }
        return -1;
    }

    public int FindFavorIndex(int count)
    {
        if (count < 0 || count >= Max_Favor)
        {
            return -1;
        }

        return containerArr[count];
    }

    // 비어져 있는 index 가져옴.
    private int FindEmptyFavorCount()
    {
        return FindFavorCount(-1);
    }

    // - 1 인덱스를 뒤로 보낸다.
    public void RefreshArray()
    {
        // Moves the used slots to the front in their order: [-1,7,-1] becomes [7,-1,-1].
        int insertIndex = 0;
        int[] Reset = { -1, -1, -1 };
      
        for (int i = 0; i < Max_Favor; i++) {
            int index = (int)containerArr[i];
            if(index != -1)
            {
                Reset[insertIndex] = index;
                ++insertIndex;
            }
        }

        containerArr = Reset;
    }

    public void SaveData()
    {
        for (int i = 0; i < Max_Favor; i++)
        {
            string key = string.Format("FavorList_{0}", i.ToString());
            int index = (int)containerArr[i];
            DataSerializeMgr.SetInt(key, index);
        }
    }

    public void ClearData()
    {
        for (int i = 0; i < Max_Favor; i++)
        {
            string key = string.Format("FavorList_{0}", i.ToString());
            DataSerializeMgr.SetInt(key, -1);
        }
    }

    /// @brief 로컬 기체정보 인덱스 -1이 있다면 이는 참으로 치부한다.
    public int IsFavorData(int index)
    {
        for (int i = 0; i < Max_Favor; i++)
        {
            string key = string.Format("FavorList_{0}", i.ToString());

            // A key that was never saved reads as 0 here, not as -1.
            int data = DataSerializeMgr.GetInt(key, 0);
            if (data == index)
            {
                return i;
            }
        }

        return -1;
    }
}
