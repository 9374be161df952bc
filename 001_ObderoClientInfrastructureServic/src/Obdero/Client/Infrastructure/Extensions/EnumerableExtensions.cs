/*
 * Splits a sequence into consecutive arrays of at most the requested size, reading the source once
 * and lazily. The last array holds whatever is left, so 5 items with size 2 give [a,b], [c,d],
 * [e], and an empty source gives no arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obdero.Client.Infrastructure.Extensions  
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<TSource[]> Chunk<TSource>(this IEnumerable<TSource> source, int size)
        {
            // Because the method is an iterator, these checks run when enumeration starts, not
            // when Chunk is called.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (size < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(size));
            }

            using (var enumerator = source.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    var chunkBuilder = new List<TSource>();

                    while (true)
                    {
                        chunkBuilder.Add(enumerator.Current);
                        // Stops filling when the chunk is full or the source ends; in the full
                        // case the enumerator still points at the item just added.
                        if (chunkBuilder.Count < size && enumerator.MoveNext())
                        {
                            continue;
                        }

                        var chunk = chunkBuilder.ToArray();
                        chunkBuilder.Clear();

                        var lastLength = chunk.Length;
                        yield return chunk;

                        // A short chunk means the source ran out while filling, so there is
                        // nothing more to read.
                        if (lastLength < size)
                        {
                            break;
                        }

                        // Advances onto the first item of the next chunk; with 4 items and size 2
                        // this returns false after [c,d], so no empty chunk is yielded.
                        if (!enumerator.MoveNext())
                        {
                            break;
                        }
                    }
                }
            }
        }

    }
}
