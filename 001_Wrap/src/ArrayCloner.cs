/*
 * Copies jagged arrays, and arrays or lists whose elements implement ICloneable, into new
 * containers. The jagged version copies each element by assignment, so reference-type elements are
 * shared with the source. The two CloneCloneable overloads call each element's own Clone and cast
 * the result back to the element type.
 */
using System;
using System.Collections.Generic;

namespace GLSharp
{
    public static class ArrayCloner
    {
        public static T[][] Clone<T>(T[][] array)
        {
            if (array == null)
            {
                return null;
            }
            int rows = array.Length;
            int columns = 0;
            T[][] clonedArray = new T[rows][];
            for (int i = 0; i < rows; i++)
            {
                // A null row stays null in the copy instead of being allocated, so ragged or
                // partly empty arrays keep their shape.
                if (array[i] != null)
                {
                    columns = array[i].Length;
                    clonedArray[i] = new T[columns];
                    for (int j = 0; j < columns; j++)
                    {
                        clonedArray[i][j]=array[i][j];
                    }
                }
            }
            return clonedArray;
        }

        public static CloneableT[] CloneCloneable<CloneableT>(CloneableT[] array) 
            where CloneableT : ICloneable
        {
            int length = array.Length;
            CloneableT[] array2 = new CloneableT[length];
            for (int i = 0; i < length; i++)
            {
                // How deep each copy goes depends on that element's own Clone implementation.
                array2[i] = (CloneableT)array[i].Clone();
            }
            return array2;
        }

        public static List<CloneableT> CloneCloneable<CloneableT>(List<CloneableT> list)
            where CloneableT : ICloneable
        {
            int count = list.Count;
            List<CloneableT> retList = new List<CloneableT>();
            for (int i = 0; i < count; i++)
            {
                retList.Add((CloneableT)list[i].Clone());
            }
            return retList;
        }
    }
}
