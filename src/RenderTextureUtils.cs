/*
 * Creates a render texture using a format and depth the device supports. Create can first shrink
 * the sizes to powers of two, then gets the format from GetSupportedFormat and the depth from
 * GetSupportedDepth.
 */
using UnityEngine;

public static class RenderTextureUtils
{
    // RenderTexture所使用的纹理格式, 以优先级为排序
    private static readonly RenderTextureFormat[] s_fmts =
    {
        RenderTextureFormat.ARGB4444, RenderTextureFormat.ARGB32,
    };

    private static readonly RenderTextureFormat s_fmt_truecolor =
        RenderTextureFormat.ARGB32;

    /// <summary>
    /// 获取深度缓冲位数
    /// </summary>
    private static int GetSupportedDepth()
    {
        return 8;
    }

    /// <summary>
    /// 获取设备所支持的最高优先级纹理格式
    /// </summary>
    private static RenderTextureFormat GetSupportedFormat(bool truecolor)
    {
        // 32位真彩色格式?
        if (truecolor && SystemInfo.SupportsRenderTextureFormat(s_fmt_truecolor))
        {
            return s_fmt_truecolor;
        }
        // 其他格式
        foreach (var format in s_fmts)
        {
            if (SystemInfo.SupportsRenderTextureFormat(format))
            {
                return format;
            }
        }
        return RenderTextureFormat.Default;
    }

    public static RenderTexture Create(string name, int width, int height, bool truecolor, float scale, bool pow_of_two)
    {
        // Returns null when the device has no render texture support, so callers must check the
        // result.
        if (!SystemInfo.supportsRenderTextures)
            return null;

        if (pow_of_two)
        {
            // A size that is not a power of two is halved and then rounded up, so 100 becomes 64
            // and 200 becomes 128.
            if (!Mathf.IsPowerOfTwo(width))
            {
                width = Mathf.NextPowerOfTwo(width / 2);
            }

            if (!Mathf.IsPowerOfTwo(height))
            {
                height = Mathf.NextPowerOfTwo(height / 2);
            }
        }

        var depth = GetSupportedDepth();
        var format = GetSupportedFormat(truecolor);

        return new RenderTexture(width, height, depth, format) { name = name };
    }
}
