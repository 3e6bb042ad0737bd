/*
 * Switches a material between rendering modes at runtime. It sets the blend factors, depth
 * writing, shader keywords and render queue that the Standard shader's rendering-mode setting
 * uses. The change affects every renderer that shares that material object.
 */
using UnityEngine;

public class MatModeMgr : MonoBehaviour
{
    /// <summary>
    /// 变更材质渲染模式
    /// </summary>
    public static void SetMaterialRenderingMode(Material material, RenderingMode renderingMode)
    {
        switch (renderingMode)
        {
            case RenderingMode.Opaque:
                //此设置将改变你在RenderingMode下看到的Inspector中的值
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                material.SetInt("_ZWrite", 1);
                material.DisableKeyword("_ALPHATEST_ON");
                material.DisableKeyword("_ALPHABLEND_ON");
                material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                // A value of -1 makes the material use the render queue defined by its shader.
                material.renderQueue = -1;//在Unity5.6版和5.5.1f1版中，当切换到不透明时，需要这个来修复渲染模式#13
                // _IsTranslucen is a float property on the shader. Opaque sets it to 0 and
                // Transparent sets it to 1, while Cutout and Fade leave it as it was.
                material.SetFloat("_IsTranslucen", 0f);
                break;
            case RenderingMode.Cutout:
                //同样，此设置将改变你在RenderingMode下看到的Inspector中的值
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                material.SetInt("_ZWrite", 1);
                material.EnableKeyword("_ALPHATEST_ON");
                material.DisableKeyword("_ALPHABLEND_ON");
                material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = (int)UnityEngine.Rendering.RenderQueue.AlphaTest;
                break;
            // Fade multiplies the colour by alpha, so the whole surface fades out, highlights
            // included. Depth writes are off, so objects behind it still draw.
            case RenderingMode.Fade:
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                material.SetInt("_ZWrite", 0);
                material.DisableKeyword("_ALPHATEST_ON");
                material.EnableKeyword("_ALPHABLEND_ON");
                material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = (int)UnityEngine.Rendering.RenderQueue.Transparent;
                break;
            // Transparent uses premultiplied alpha with One as the source factor, so reflections
            // and highlights stay visible as alpha falls.
            case RenderingMode.Transparent:
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                material.SetInt("_ZWrite", 0);
                material.DisableKeyword("_ALPHATEST_ON");
                material.DisableKeyword("_ALPHABLEND_ON");
                material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = (int)UnityEngine.Rendering.RenderQueue.Transparent;
                material.SetFloat("_IsTranslucen", 1f);
                break;
        }
    }
    public enum RenderingMode
    {
        Opaque,
        Cutout,
        Fade,
        Transparent,
    }
}
