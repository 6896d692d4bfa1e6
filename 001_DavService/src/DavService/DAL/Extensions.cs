/*
 * Holds extension helpers: copying one stream into another in fixed-size chunks, and pairing each
 * element of a sequence with its zero-based position.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DavService.DAL
{
    public static class IoExt
    {
        /// <summary>
        /// Reads until Read returns 0 and writes only the bytes actually read. Neither stream is
        /// rewound or closed here. bufferSize must be positive.
        /// </summary>
        public static void Write(this Stream targetStream, Stream sourceStream, int bufferSize)
        {
            byte[] buffer = new byte[bufferSize];
            int size;
            while ((size = sourceStream.Read(buffer, 0, bufferSize)) > 0)
            {
                targetStream.Write(buffer, 0, size);
            }
        }

        public static void Write(this Stream targetStream, Stream sourceStream)
        {
            // Uses a 60000-byte buffer.
            Write(targetStream, sourceStream, 60000);
        }
    }


    public static class LinqExt
    {
        /// <summary>
        /// Runs lazily: nothing is read or converted until the result is enumerated. For ["a","b"]
        /// with ToUpper it yields (0,"A") and then (1,"B").
        /// </summary>
        public static IEnumerable<KeyValuePair<int, TResult>> Enumerate<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> conv)
        {
            int n = 0;
            foreach (TSource element in source)
            {
                yield return new KeyValuePair<int, TResult>(n++, conv(element));
            }
        }

        /// <summary>
        /// Works like the overload above without a conversion, so the index restarts at 0 on each
        /// enumeration.
        /// </summary>
        public static IEnumerable<KeyValuePair<int, T>> Enumerate<T>(this IEnumerable<T> source)
        {
            int n = 0;
            foreach (T element in source)
            {
                yield return new KeyValuePair<int, T>(n++, element);
            }
        }
    }

}
