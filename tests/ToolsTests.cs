/*
 * Unit tests for helper libraries that need no scene. They cover KeyframeUtil and CurveExtension
 * tangents, the Spine importer's name lookups, and CustomInAppPurchase passing calls to a Java
 * object. The assembly attribute makes every test in the assembly run one at a time, since the
 * game tests share static instances and PlayerPrefs.
 */
using CurveExtended;
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;
using UnitySpineImporter;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CurveToolsTests
{
    [Fact]
    public void GetNewKeepsBothModesAndTheBrokenBitAndSteppedIsInfinite()
    {
        // Left Smooth and right Stepped are stored separately, and modes that differ mark the key
        // as broken.
        Keyframe key = KeyframeUtil.GetNew(1, 2, TangentMode.Smooth, TangentMode.Stepped);
        Assert.Equal(TangentMode.Smooth, KeyframeUtil.GetKeyTangentMode(key, (int)TangentDirection.Left));
        Assert.Equal(TangentMode.Stepped, KeyframeUtil.GetKeyTangentMode(key, (int)TangentDirection.Right));
        Assert.True(KeyframeUtil.isKeyBroken(key));
        // A stepped out tangent is infinite, while the in tangent stays 0.
        Assert.Equal(0, key.inTangent);
        Assert.Equal(float.PositiveInfinity, key.outTangent);
    }

    [Fact]
    public void LinearKeysGetTheSlopesToTheirNeighboursAndTheEndsKeepTheirOuterTangents()
    {
        var curve = new AnimationCurve(KeyframeUtil.GetNew(0, 0, TangentMode.Linear), KeyframeUtil.GetNew(1, 2, TangentMode.Linear),
            KeyframeUtil.GetNew(3, 3, TangentMode.Linear));
        curve.UpdateAllLinearTangents();
        // The slopes are (2 − 0)/(1 − 0) = 2 and (3 − 2)/(3 − 1) = 0.5; the outer ends keep 0.
        Assert.Equal((0f, 2f), (curve[0].inTangent, curve[0].outTangent));
        Assert.Equal((2f, 0.5f), (curve[1].inTangent, curve[1].outTangent));
        Assert.Equal((0.5f, 0f), (curve[2].inTangent, curve[2].outTangent));
    }

    [Fact]
    public void SmoothKeyIsSmoothed()
    {
        var curve = new AnimationCurve(new Keyframe(0, 0), KeyframeUtil.GetNew(1, 5, TangentMode.Smooth, TangentMode.Editable), new Keyframe(2, 4));
        CurveExtension.UpdateTangentsFromMode(curve, 1);
        // The neighbours (0, 0) and (2, 4) give a slope of (4 − 0)/(2 − 0) = 2, which is used for
        // both tangents.
        Assert.Equal((2f, 2f), (curve[1].inTangent, curve[1].outTangent));
    }
}

public class SpineLookupTests
{
    [Fact]
    public void AttachmentsAreFoundBySlotAndName()
    {
        var sword = new GameObject("sword");
        var lookup = new AttachmentGOByNameBySlot();
        lookup.add("hand", "sword", sword);
        lookup.add("hand", "shield", new GameObject("shield"));
        // Lookups go by slot and then by name; an unknown slot or name returns null.
        Assert.Same(sword, lookup.tryGetValue("hand", "sword"));
        Assert.Null(lookup.tryGetValue("foot", "sword"));
        Assert.Null(lookup.tryGetValue("hand", "bow"));
    }

    [Fact]
    public void SkinSlotAndSkinSlotGOLookUpByName()
    {
        var slot = new SkinSlot { attachments = new[] { new SkinSlotAttachment { name = "a" }, new SkinSlotAttachment { name = "b" } } };
        // SkinSlot is indexed by attachment name, and SkinSlotGO builds spriteByName from its
        // sprites' object names.
        Assert.Same(slot.attachments[1], slot["b"]);
        Assert.True(slot.containsAttachment("a"));
        Assert.False(slot.containsAttachment("c"));
        var sprite = new GameObject("face").AddComponent<SpriteRenderer>();
        var slotGO = new SkinSlotGO { innerSprites = new[] { sprite } };
        Assert.Same(sprite, slotGO.spriteByName["face"]);
    }
}

public class CustomInAppPurchaseTests
{
    /// <summary>
    /// AndroidJavaObject wraps this plain object; CustomInAppPurchase calls its getProductId and
    /// recordResolution.
    /// </summary>
    class JavaPurchase
    {
        public int resolution = -1;
        public string getProductId() => "gold";
        public void recordResolution(int value) => resolution = value;
    }

    [Fact]
    public void ProductIdAndResolutionReachTheJavaObject()
    {
        var java = new JavaPurchase();
        var purchase = new CustomInAppPurchase(new AndroidJavaObject(java));
        Assert.Equal("gold", purchase.ProductId);
        purchase.RecordResolution(PurchaseResolutionType.Cancelled);
        // Cancelled reaches the Java side as 2.
        Assert.Equal(2, java.resolution);
    }
}
