/*
 * Sorts any IList in place with a stable insertion sort that uses the comparison the caller passes
 * in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class SortUtils
{
    #region 插入排序

    /// <summary>
    /// 插入排序
    /// </summary>
    public static void InsertionSort<T>(this IList<T> list, Comparison<T> comparison)
    {
        if (list == null)
        {
            throw new ArgumentNullException("list");
        }

        if (comparison == null)
        {
            throw new ArgumentNullException("comparison");
        }

        for(int j = 1; j < list.Count; ++j)
        {
            var key = list[j];
            int i = j - 1;
            // Only items that compare strictly greater move right, so equal items keep their
            // order; [3,1,2] becomes [1,3,2] and then [1,2,3].
            while(i >= 0 && comparison(list[i], key) > 0)
            {
                list[i + 1] = list[i];
                --i;
            }
            list[i + 1] = key;
        }
    }

    #endregion
}
