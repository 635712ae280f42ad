/*
 * Grows or shrinks an array by one slot by building a new array and assigning it back through the
 * ref parameter, so the caller's variable ends up pointing at the resized copy.
 */
using UnityEngine;

/// <summary>
/// To help with dynamic Lists (which I didn't use all too much).
/// </summary>
    public static class ArrayHelper
    {
        public static T AddArrayElement<T>(ref T[] array) where T : new()
        {
            return AddArrayElement(ref array, new T());
        }

        public static T AddArrayElement<T>(ref T[] array, T elToAdd)
        {
            // A null array becomes a one-element array that holds the new element.
            if (array == null)
            {
                array = new T[1];
                array[0] = elToAdd;
                return elToAdd;
            }
            // Copies into an array one longer and puts the new element last, so length 3 becomes 4
            // with it at index 3.
            T[] newArray = new T[array.Length + 1];
            array.CopyTo(newArray, 0);
            newArray[array.Length] = elToAdd;
            array = newArray;
            return elToAdd;
        }

        public static void DeleteArrayElement<T>(ref T[] array, int index)
        {
            // An out-of-range index only logs a warning and leaves the array as it was.
            if (index >= array.Length || index < 0)
            {
                Debug.LogWarning("invalid index in DeleteArrayElement: " + index);
                return;
            }
            T[] newArray = new T[array.Length - 1];
            int i;
            for (i = 0; i < index; i++)
            {
                newArray[i] = array[i];
            }
            // Elements after the removed index each shift down one slot.
            for (i = index + 1; i < array.Length; i++)
            {
                newArray[i - 1] = array[i];
            }
            array = newArray;
        }
    }
