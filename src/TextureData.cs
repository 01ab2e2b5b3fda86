/*
 * Keeps a Color buffer next to an ARGB32 texture of the same size. Callers fill the buffer or cut
 * transparent circles into it, then Apply copies it into the texture, and Destroy releases both.
 * The pixel at x, y is at index y times width plus x.
 */
using UnityEngine;

public class TextureData
{
    Color[] _arr;
    int _width;
    int _height;
    Texture2D _tex;

    public TextureData(int width, int height)
    {
        {
            _arr = new Color[width * height];
            _width = width;
            _height = height;
            _tex = new Texture2D(width, height, TextureFormat.ARGB32, false, false);
        }
    }

    public int Width{ get { return _width; } }

    public int Height{ get { return _height; } }

    public Color[] Buff{ get { return _arr; } }

    public void Destroy()
    {
        _arr = null;
        if (_tex != null)
        {
            GameObject.Destroy(_tex);
            _tex = null;
        }
    }

    public void FillColor(Color c)
    {
        for(int i = 0; i < _arr.Length; ++i)
        {
            _arr[i] = c;
        }
    }

    // 透明圆形区域
    public void ClearCircle(int cx, int cy, int inner, int edge)
    {
        // Only the square within range of the centre is scanned, clipped to the image; k is the
        // start of each row in the buffer.
        int range = inner + edge;

        int x0 = cx - range;
        if (x0 < 0) x0 = 0;

        int x1 = cx + range;
        if (x1 > _width) x1 = _width;

        int y0 = cy - range;
        if (y0 < 0) y0 = 0;

        int y1 = cy + range;
        if (y1 > _height) y1 = _height;

        int k = y0 * _width + x0;
        for(int j = y0; j < y1; ++j)
        {
            int dy = j - cy;
            int k2 = k;
            for (int i = x0; i < x1; ++i, ++k2)
            {
                int dx = i - cx;
                float d = FastSqrt.Sqrt(dy * dy + dx * dx);
                if (d > range)
                    continue;

                // Alpha is 0 inside the inner radius and rises linearly to 1 across edge; with
                // inner 10, edge 5 and distance 12 it is 0.4.
                float alpha = (d - inner) / edge;
                alpha = Mathf.Clamp01(alpha);

                Color c = _arr[k2];
                // Min can only lower alpha, so overlapping circles add up instead of overwriting
                // each other.
                c.a = Mathf.Min(c.a, alpha);
                _arr[k2] = c;
            }
            k += _width;
        }
    }

    public void Apply()
    {
        _tex.SetPixels(_arr);
        // Uploads without building mipmaps and keeps the texture readable.
        _tex.Apply(false, false);
    }

    public Texture2D Texture{ get { return _tex; } }
}
