/*
 * Extension methods that recompute an AnimationCurve's tangents from the per-key tangent modes
 * KeyframeUtil reads out of each Keyframe. UpdateAllLinearTangents passes every key index to
 * UpdateTangentsFromMode. That method gives each linear side a straight-line slope to its
 * neighbouring key and hands smooth keys to Unity's SmoothTangents.
 */
using UnityEngine;
using CurveExtended;

namespace CurveExtended
{
    public static class CurveExtension
    {
        // Recalculates linear tangents for all keys on a curve
        public static void UpdateAllLinearTangents(this AnimationCurve curve)
        {
            for (int i = 0; i < curve.keys.Length; i++)
            {
                UpdateTangentsFromMode(curve,i);
            }
        }
        
        // Recalculates the tangents of each keyframe based on the tangent modes
        public static void UpdateTangentsFromMode(AnimationCurve curve, int index)
        {
            // Out-of-range indices are ignored without error.
            if (index < 0 || index >= curve.length)
                return;

            Keyframe key = curve[index];

            // The first key has no left neighbour, so its in tangent keeps its current value even
            // in linear mode.
            if (KeyframeUtil.GetKeyTangentMode(key, (int)TangentDirection.Left) == TangentMode.Linear && index >= 1)
            {
                key.inTangent = CalculateLinearTangent(curve, index, index - 1);
                // Keyframe is a struct, so the edited copy only reaches the curve once it is
                // written back with MoveKey.
                curve.MoveKey(index, key);
            }

            if (KeyframeUtil.GetKeyTangentMode(key, (int)TangentDirection.Right) == TangentMode.Linear && index + 1 < curve.length)
            {
                key.outTangent = CalculateLinearTangent(curve, index, index + 1);
                curve.MoveKey(index, key);
            }

            // Runs after any linear write-back and applies SmoothTangents with weight 0 if either
            // side is smooth.
            if (KeyframeUtil.GetKeyTangentMode(key, (int)TangentDirection.Left) == TangentMode.Smooth
               || KeyframeUtil.GetKeyTangentMode(key, (int)TangentDirection.Right) == TangentMode.Smooth)
                curve.SmoothTangents(index, 0);
        }
        
        // Calculates the tangent between the two keyframes, assuming they are linearly interpolated.
        public static float CalculateLinearTangent(AnimationCurve curve,int index,int toIndex)
        {
            // Slope between two keys, e.g. values 2 and 0 at times 1 and 0 give (2 - 0) / (1 - 0)
            // = 2.
            return (curve[index].value - curve[toIndex].value)/(curve[index].time - curve[toIndex].time);
        }
    }
}
