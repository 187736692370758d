/*
 * Reads and writes the tangent settings packed in Keyframe's non-public m_TangentMode int through
 * reflection. Bit 0 is the broken flag, bits 1-2 hold the left TangentMode and bits 3-4 the right
 * one. The setters take object so that FieldInfo.SetValue changes a boxed Keyframe that the caller
 * later unboxes. Passing a Keyframe value directly would only change a temporary box. GetNew shows
 * this order: box, set broken, set both modes, unbox.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using CurveExtended;
using System.Reflection;

namespace CurveExtended
{
    /// <summary>
    /// Values fit in two bits, matching the two-bit fields that KeyframeUtil packs for each side.
    /// </summary>
    [FlagsAttribute]
    public enum TangentMode
    {
        Editable = 0,
        Smooth = 1,
        Linear = 2,
        Stepped = 3
    };
    public enum TangentDirection
    {
        Left = 0,
        Right = 1
    }

public class KeyframeUtil
{
    //Returns a keyframe whose left and right tangent settings are both 'TangentMode'
    public static Keyframe GetNew(float time, float value, TangentMode leftAndRight){
        return GetNew(time,value, leftAndRight, leftAndRight);
    }
    //Returns a keyframe where you can assign different left and right tangents
    public static Keyframe GetNew(float time, float value, TangentMode left, TangentMode right){
        // Boxed on purpose so the reflection setters below modify this same instance.
        object kf = new Keyframe(time,value);
        SetKeyBroken(kf,true);
        SetKeyTangentMode(kf,(int)TangentDirection.Left, left);
        SetKeyTangentMode(kf,(int)TangentDirection.Right, right);
        Keyframe k = (Keyframe)kf;
        // A stepped side is expressed as an infinite tangent, so the curve holds its value and
        // then jumps.
        if(left == TangentMode.Stepped)
            k.inTangent =  float.PositiveInfinity;
        if(right == TangentMode.Stepped)
            k.outTangent = float.PositiveInfinity;
        return k;
    }

    public static void SetKeyTangentMode(object keyframe, int leftRight, TangentMode mode){
        Type type = typeof(Keyframe);
        FieldInfo info = type.GetField("m_TangentMode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

        int tangentModes = (int)info.GetValue(keyframe);

        if(leftRight == (int)TangentDirection.Left){ // Left
            // Example: setting Left to Linear (2) clears the 0x06 bits and ORs in 2 << 1 = 0x04.
            tangentModes &= ~(0x06); // unmask bits 2 and 3
            tangentModes |= ((int)mode << 1);
        }else{ // right
            // Example: setting Right to Linear (2) clears the 0x18 bits and ORs in 2 << 3 = 0x10.
            tangentModes &= ~(0x18); // unmask bits 4 and 5
            tangentModes |= ((int)mode << 3);
        }
         
        info.SetValue(keyframe, tangentModes);

        // Decodes the packed value again as a check. It only differs for a mode outside 0..3,
        // whose bits spill past the two-bit field.
        if(GetKeyTangentMode(tangentModes, leftRight) != mode)
            Debug.Log("bug");

    }

    /// <summary>
    /// Decodes one side from an already-read raw value without reflection.
    /// </summary>
    public static TangentMode GetKeyTangentMode(int tangentMode, int leftRight){
        if(leftRight == (int)TangentDirection.Left){ // Left
            return (TangentMode)((tangentMode & 0x06) >> 1);
        }else{ // right
            return (TangentMode)((tangentMode & 0x18) >> 3);
        }
    }

    /// <summary>
    /// Reading does not need boxing by the caller, since GetValue only reads from its own boxed
    /// copy.
    /// </summary>
    public static TangentMode GetKeyTangentMode(Keyframe keyframe, int leftRight){
        Type type = typeof(Keyframe);
        FieldInfo info = type.GetField("m_TangentMode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        int tangentMode = (int)info.GetValue(keyframe);
        if(leftRight == (int)TangentDirection.Left){ // Left
            return (TangentMode)((tangentMode & 0x06) >> 1);
        }else{ // right
            return (TangentMode)((tangentMode & 0x18) >> 3);
        }
    }

    /// <summary>
    /// Sets or clears bit 0, leaving both tangent-mode fields untouched. Like the other setters, it
    /// only takes effect on a boxed Keyframe.
    /// </summary>
    public static void SetKeyBroken(object keyframe, bool broken){
        Type type = typeof(Keyframe);
        FieldInfo info = type.GetField("m_TangentMode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        int tangentModes = (int)info.GetValue(keyframe);
        if(broken){
            tangentModes |= 0x01;
        }else{
            tangentModes &= ~0x01;
        }
        info.SetValue(keyframe, tangentModes);
    }

    public static bool isKeyBroken(object keyframe){
        Type type = typeof(Keyframe);
        FieldInfo info = type.GetField("m_TangentMode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        int tangentModes = (int)info.GetValue(keyframe);
        return (tangentModes & 0x01) != 0;
    }
}
}
