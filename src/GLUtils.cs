/*
 * Draws a quad that covers the screen with GL immediate-mode calls. The quad is either textured
 * through a shared material created on first use, or shaded by a material the caller supplies.
 * LoadOrtho maps 0..1 to the viewport, so the corners span the whole screen.
 */
using UnityEngine;

#pragma warning disable 1591

public static class GLUtils
{
    static Material     _mat_dfst; // draw fullscreen texture

    public static void  DrawFullScreenTexture(Texture tex)
    {
        if (tex == null)
            return;

        Material mat = _mat_dfst;
        if (mat == null)
        {
            // The material is created once and reused. HideAndDontSave keeps it out of the
            // hierarchy, unsaved, and not unloaded as an unused asset.
            mat = _mat_dfst = new Material(Shader.Find("Set Texture"));
            mat.hideFlags = HideFlags.HideAndDontSave;
        }
        mat.SetTexture("_MainTex", tex);
        mat.SetPass(0);
        GL.PushMatrix();
        GL.LoadOrtho();
        GL.Begin(GL.QUADS);
        GL.TexCoord2(0, 1);
        GL.Vertex3(0, 1, 0);
        GL.TexCoord2(1, 1);
        GL.Vertex3(1, 1, 0);
        GL.TexCoord2(1, 0);
        GL.Vertex3(1, 0, 0);
        GL.TexCoord2(0, 0);
        GL.Vertex3(0, 0, 0);
        GL.End();
        GL.PopMatrix();
    }

    public static void DrawFullScreenMaterial(Material mat)
    {
        mat.SetPass(0);
        GL.PushMatrix();
        GL.LoadOrtho();
        GL.Begin(GL.QUADS);
        GL.Vertex3(0, 1, 0);
        GL.Vertex3(1, 1, 0);
        GL.Vertex3(1, 0, 0);
        GL.Vertex3(0, 0, 0);
        GL.End();
        GL.PopMatrix();
    }

}
