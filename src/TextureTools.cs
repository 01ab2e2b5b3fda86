/*
 * Joins textures side by side into one new texture, as wide as their widths added together and as
 * tall as the tallest one.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TextureTools
{
    // 合并图片
    public static Texture2D PackTexturesOneLine(IEnumerable<Texture2D> list)
    {
        // 计算最终图片的大小
        int width = 0;
        int height = 0;
        // list is enumerated twice, so it must yield the same textures in the same order both
        // times.
        foreach (var texture in list)
        {
            width += texture.width;
            if (texture.height > height)
                height = texture.height;
        }
        // 创建最终的图片
        var rv = new Texture2D(width, height, TextureFormat.ARGB32, false);
        var buff = new Color32[width * height];
        // 填充新的图片
        int offsetx = 0;
        foreach (var texture in list)
        {
            var drawBuff = texture.GetPixels32();
            int p = offsetx;   // 目标位置
            int k = 0;    // 图片数据索引
            // Each source row is written starting at column offsetx, and rowSkip moves to that
            // column on the next row. Shorter sources fill only the lowest rows, and the rest
            // keeps its default value.
            int rowSkip = width - texture.width;
            for (int row = 0; row < texture.height; ++row)
            {
                for (int i = 0; i < texture.width; ++i)
                {
                    buff[p++] = drawBuff[k++];
                }
                p += rowSkip;
            }
            offsetx += texture.width;
        }
        rv.SetPixels32(buff);
        rv.Apply();
        return rv;
    }


}
