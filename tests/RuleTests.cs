/*
 * Unit tests for rules the program's jobs rely on: model-name search ranking, the material
 * settings for each rendering mode, selecting and deselecting models, object pooling, button
 * states by kind, and the point-in-triangle test. Each test drives the shared singletons or static
 * helpers and reads back the scene state through the helpers inherited from ExampleTest.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : ExampleTest
{
    [Fact]
    public void SearchNameRanksExactThenPrefixThenContainedUpToSeven()
    {
        var models = ModelsMgr.Self;
        // The prefix "Rib" yields Rib_1 to Rib_7 in numeric order, and the test name caps the
        // results at seven.
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "Rib_" + i), models.SearchName("Rib"));
        // "ib_" is only contained in the names, yet it returns the same seven in the same order.
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "Rib_" + i), models.SearchName("ib_"));
        // Spaces around the query are trimmed first, so the exact match Rib_3 comes back alone.
        Assert.Equal(new[] { "Rib_3" }, models.SearchName(" Rib_3 "));
        Assert.Equal(new[] { "Femur_L", "Femur_R" }, models.SearchName("Fem"));
        Assert.Equal(new[] { "Mandible", "Sternum" }, models.SearchName("n"));
        Assert.Equal(new[] { "Skull" }, models.SearchName("ull"));
    }

    [Theory]
    [InlineData(MatModeMgr.RenderingMode.Opaque, 2000, 1, 0, 1, "")]
    [InlineData(MatModeMgr.RenderingMode.Cutout, 2450, 1, 0, 1, "_ALPHATEST_ON")]
    [InlineData(MatModeMgr.RenderingMode.Fade, 3000, 5, 10, 0, "_ALPHABLEND_ON")]
    [InlineData(MatModeMgr.RenderingMode.Transparent, 3000, 1, 10, 0, "_ALPHAPREMULTIPLY_ON")]
    public void MatModeMgrSetsEachMode(MatModeMgr.RenderingMode mode, int queue, int src, int dst, int zWrite, string keyword)
    {
        var material = new Material(Shader.Find("Standard"));
        // The material is first put in a different mode, Cutout before Fade and Fade before the
        // rest, so the second call must overwrite queue, blend, ZWrite and keywords rather than
        // find them already set.
        MatModeMgr.SetMaterialRenderingMode(material, mode == MatModeMgr.RenderingMode.Fade ? MatModeMgr.RenderingMode.Cutout : MatModeMgr.RenderingMode.Fade);
        MatModeMgr.SetMaterialRenderingMode(material, mode);
        Assert.Equal((queue, src, dst, zWrite), (material.renderQueue, material.GetInt("_SrcBlend"), material.GetInt("_DstBlend"), material.GetInt("_ZWrite")));
        // Joining the enabled keywords checks that at most one is on: the empty string for Opaque,
        // exactly the expected one otherwise.
        var keywords = new[] { "_ALPHATEST_ON", "_ALPHABLEND_ON", "_ALPHAPREMULTIPLY_ON" }.Where(material.IsKeywordEnabled);
        Assert.Equal(keyword, string.Concat(keywords));
    }

    [Fact]
    public void SelectModelMgrSelectsSwitchesAndDeselects()
    {
        var select = AppMgr.Self.SelectModelMgrScript;
        GameObject rib1 = Find("Models/Rib_1"), rib2 = Find("Models/Rib_2");
        select.SetSelectObj(rib1);
        select.SetSelectObj(rib2);
        Assert.Equal((White, Yellow), (Mat("Models/Rib_1").color, Mat("Models/Rib_2").color));
        Assert.Equal("第二肋骨", Find("Canvas/Title").GetComponent<Text>().text);
        // Rib_2 is hidden and faded while selected, so deselecting it must undo both.
        Run("click HideSelect", "click FadeSelect");
        // Selecting the object that is already selected clears the selection.
        select.SetSelectObj(rib2);
        Assert.Null(select.GetSelectObj());
        Assert.True(rib2.activeSelf);
        Assert.Equal((White, 2000), (rib2.GetComponent<MeshRenderer>().sharedMaterial.color, rib2.GetComponent<MeshRenderer>().sharedMaterial.renderQueue));
        Assert.False(Find("Canvas/HideSelect").GetComponent<ButStateEvent>().IsClickBut);
    }

    [Fact]
    public void PoolMgrReusesDespawnedCopies()
    {
        var pool = new PoolMgr();
        var parent = Find("Canvas/Remarks").transform;
        var prefab = new GameObject("Pooled");
        // The copies are expected under the prefab's parent, at the position given as local
        // position.
        prefab.transform.SetParent(parent, false);
        var a = pool.Spawn(prefab, new Vector3(1, 2, 3), Quaternion.identity);
        var b = pool.Spawn(prefab, Vector3.zero, Quaternion.identity);
        Assert.NotSame(a, b);
        Assert.Equal((parent, new Vector3(1, 2, 3)), (a.transform.parent, a.transform.localPosition));
        pool.DespawnAll(prefab);
        Assert.False(a.activeSelf || b.activeSelf);
        var c = pool.Spawn(prefab, Vector3.one, Quaternion.identity);
        Assert.True(c.activeSelf && (c == a || c == b));
        // The prefab and two copies make three children, so the third spawn reused a copy instead
        // of making one.
        Assert.Equal(3, parent.childCount);
    }

    [Fact]
    public void NewButStateActsByKind()
    {
        var quit = Find("Canvas/Quit").GetComponent<ButStateEvent>();
        quit.IsClickBut = true;
        // Quit stays clicked after enter and SelectMenuBut, and it shows the stand sprite.
        Run("enter Quit");
        quit.SelectMenuBut();
        Assert.Equal(("Quit.stand", true), (SpriteOf("Canvas/Quit"), quit.IsClickBut));
        var fade = Find("Canvas/FadeSelect").GetComponent<ButStateEvent>();
        fade.ClickBut();
        fade.SelectMenuBut();
        Assert.Equal(("FadeSelect.select", true), (SpriteOf("Canvas/FadeSelect"), fade.IsClickBut));
        var settings = Find("Canvas/Settings").GetComponent<ButStateEvent>();
        settings.SelectMenuBut();
        Assert.Equal(("Settings.select", true), (SpriteOf("Canvas/Settings"), Find("Canvas/Settings/Menu").activeSelf));
        // Clicking Settings again goes back to the stand sprite, and its Menu child is no longer
        // found.
        settings.ClickBut();
        Assert.Equal(("Settings.stand", null), (SpriteOf("Canvas/Settings"), Find("Canvas/Settings/Menu")));
    }

    [Fact]
    public void IsPointInsideTriangleRejectsOutsideAndDegenerate()
    {
        Vector3 a = Vector3.zero, b = new Vector3(2, 0, 0), c = new Vector3(0, 2, 0), far = new Vector3(4, 0, 0);
        Vector3 inside = new Vector3(0.5f, 0.5f, 0), outside = new Vector3(2, 2, 0);
        Assert.True(Tools.IsPointInsideTriangle(ref inside, ref a, ref b, ref c));
        Assert.False(Tools.IsPointInsideTriangle(ref outside, ref a, ref b, ref c));
        // a, b and far all lie on the x-axis, a triangle with no area, so even the inside point is
        // rejected.
        Assert.False(Tools.IsPointInsideTriangle(ref inside, ref a, ref b, ref far));
    }
}
