// Stand-in for the Unity engine (not Unity's code): keyframes and curves with the members the curve
// tools use. m_TangentMode is private, as the tools reach it by reflection.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Keyframe
    {
        float m_Time, m_Value, m_InTangent, m_OutTangent;
        int m_TangentMode;

        public Keyframe(float time, float value)
        {
            m_Time = time; m_Value = value; m_InTangent = 0; m_OutTangent = 0; m_TangentMode = 0;
        }

        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
    }

    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys.OrderBy(k => k.time).ToArray(); }

        public Keyframe[] keys => m_Keys.ToArray();
        public int length => m_Keys.Length;
        public Keyframe this[int index] => m_Keys[index];

        /// <summary>Replaces the key at index and keeps the keys in time order; returns its new index.</summary>
        public int MoveKey(int index, Keyframe key)
        {
            m_Keys[index] = key;
            m_Keys = m_Keys.OrderBy(k => k.time).ToArray();
            return Array.IndexOf(m_Keys, key);
        }

        /// <summary>Sets both tangents of the key to the slope between its neighbours.</summary>
        public void SmoothTangents(int index, float weight)
        {
            Keyframe a = m_Keys[Math.Max(index - 1, 0)], b = m_Keys[Math.Min(index + 1, length - 1)];
            float slope = b.time == a.time ? 0 : (b.value - a.value) / (b.time - a.time);
            m_Keys[index].inTangent = slope;
            m_Keys[index].outTangent = slope;
        }
    }

    /// <summary>Wraps an object that stands for a Java object; calls go to its methods by name.</summary>
    public class AndroidJavaObject
    {
        readonly object javaObject;

        public AndroidJavaObject(object javaObject) { this.javaObject = javaObject; }

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        object Invoke(string methodName, object[] args) =>
            javaObject.GetType().GetMethod(methodName, args.Select(a => a.GetType()).ToArray()).Invoke(javaObject, args);
    }
}
