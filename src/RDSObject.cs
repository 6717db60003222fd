/*
 * Pairs a value with a weight and draws one value from an array, with each value's chance in
 * proportion to its weight.
 */
using UnityEngine;

public class RDSObject<T>
{
    public T Value;
    public float Probability;

    public RDSObject(float probability, T value)
    {
        Value = value;
        Probability = probability;
    }

    public static T GetRandom(RDSObject<T>[] list)
    {
        if (list.Length == 1)
        {
            return list[0].Value;
        }

        float sum = 0;

        for (int i = 0; i < list.Length; i++)
        {
            sum += list[i].Probability;
        }

        // For example, weights 100 and 15 give sum 115, and a roll of 107 passes 100 and stops
        // below 115, so the second value is returned.
        float random = Random.Range(0, sum);
        float passed = 0;

        for (int i = 0; i < list.Length; i++)
        {
            passed += list[i].Probability;
            if (random < passed)
            {
                return list[i].Value;
            }
        }

        Debug.LogError("Random generator returning DEFAULT");
        return default(T);
    }
}
