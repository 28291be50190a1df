/// <summary>
/// Holds fixed prefix-code tables and the helpers that build, encode with and decode by canonical
/// Huffman codes. The static constructor fills the base and extra-bit tables that split a match
/// length or distance into a symbol plus extra bits. It then assigns the fixed literal and distance
/// codes and builds FixedTrees from them, so those tables must be filled before that last call. For
/// dynamic codes, ComputeLimitedLengths sorts symbol frequencies and runs package-merge to get
/// lengths capped at a maximum, BuildCodeTable turns lengths into canonical codes, and BuildTree
/// turns codes into a binary tree for bit-by-bit decoding. RunLengthEncode compresses a sequence of
/// code lengths with repeat symbols whose extra-bit widths GetRepeatBits reports.
/// </summary>
internal sealed class HuffmanTables {
    /// <summary>
    /// Fixed literal/length code table of 288 entries; each Extent keeps the code bits in Width and
    /// the bit length in Height, which is how AssignCanonicalCodes and BuildNode read them.
    /// </summary>
    internal static Extent[] LiteralCodes;
    internal static Extent[] DistanceCodes;
    /// <summary>
    /// Decode trees for the fixed tables, literal tree in First and distance tree in Second, built
    /// once at the end of the static constructor.
    /// </summary>
    internal static NodePair FixedTrees;
    /// <summary>
    /// A 19-entry permutation of the values 0 to 18; index 3 is never assigned and keeps the
    /// default 0.
    /// </summary>
    internal static readonly int[] ReversedBits;
    /// <summary>
    /// Smallest length for each of the 29 length symbols 257 to 285, in ascending order, which
    /// EncodeLength's binary search relies on; entry i pairs with LengthExtraBits[i].
    /// </summary>
    internal static readonly int[] LengthBase;
    internal static readonly int[] LengthExtraBits;
    /// <summary>
    /// Smallest distance for each of the 30 distance codes, ascending for the same binary search in
    /// EncodeDistance.
    /// </summary>
    internal static readonly int[] DistanceBase;
    internal static readonly int[] DistanceExtraBits;
    static HuffmanTables() {
        LiteralCodes = new Extent[288];
        DistanceCodes = new Extent[32];
        ReversedBits = new int[19];
        ReversedBits[0] = 16;
        ReversedBits[1] = 17;
        ReversedBits[2] = 18;
        ReversedBits[4] = 8;
        ReversedBits[5] = 7;
        ReversedBits[6] = 9;
        ReversedBits[7] = 6;
        ReversedBits[8] = 10;
        ReversedBits[9] = 5;
        ReversedBits[10] = 11;
        ReversedBits[11] = 4;
        ReversedBits[12] = 12;
        ReversedBits[13] = 3;
        ReversedBits[14] = 13;
        ReversedBits[15] = 2;
        ReversedBits[16] = 14;
        ReversedBits[17] = 1;
        ReversedBits[18] = 15;
        LengthBase = new int[29];
        LengthBase[0] = 3;
        LengthBase[1] = 4;
        LengthBase[2] = 5;
        LengthBase[3] = 6;
        LengthBase[4] = 7;
        LengthBase[5] = 8;
        LengthBase[6] = 9;
        LengthBase[7] = 10;
        LengthBase[8] = 11;
        LengthBase[9] = 13;
        LengthBase[10] = 15;
        LengthBase[11] = 17;
        LengthBase[12] = 19;
        LengthBase[13] = 23;
        LengthBase[14] = 27;
        LengthBase[15] = 31;
        LengthBase[16] = 35;
        LengthBase[17] = 43;
        LengthBase[18] = 51;
        LengthBase[19] = 59;
        LengthBase[20] = 67;
        LengthBase[21] = 83;
        LengthBase[22] = 99;
        LengthBase[23] = 115;
        LengthBase[24] = 131;
        LengthBase[25] = 163;
        LengthBase[26] = 195;
        LengthBase[27] = 227;
        LengthBase[28] = 258;
        LengthExtraBits = new int[29];
        // Extra bits grow by one every four entries from index 8: 8-11 get 1, 12-15 get 2, up to
        // 24-27 with 5; indices 0-7 and 28 stay 0, so length 258 needs no extra bits.
        int lengthBits = 0;
        for (int index = 8; index < 28; index++) {
            if (index % 4 == 0) {
                lengthBits++;
            }
            LengthExtraBits[index] = lengthBits;
        }
        DistanceBase = new int[30];
        DistanceBase[0] = 1;
        DistanceBase[1] = 2;
        DistanceBase[2] = 3;
        DistanceBase[3] = 4;
        DistanceBase[4] = 5;
        DistanceBase[5] = 7;
        DistanceBase[6] = 9;
        DistanceBase[7] = 13;
        DistanceBase[8] = 17;
        DistanceBase[9] = 25;
        DistanceBase[10] = 33;
        DistanceBase[11] = 49;
        DistanceBase[12] = 65;
        DistanceBase[13] = 97;
        DistanceBase[14] = 129;
        DistanceBase[15] = 193;
        DistanceBase[16] = 257;
        DistanceBase[17] = 385;
        DistanceBase[18] = 513;
        DistanceBase[19] = 769;
        DistanceBase[20] = 1025;
        DistanceBase[21] = 1537;
        DistanceBase[22] = 2049;
        DistanceBase[23] = 3073;
        DistanceBase[24] = 4097;
        DistanceBase[25] = 6145;
        DistanceBase[26] = 8193;
        DistanceBase[27] = 12289;
        DistanceBase[28] = 16385;
        DistanceBase[29] = 24577;
        DistanceExtraBits = new int[30];
        // Extra bits grow by one every two entries from index 4: 4-5 get 1, 6-7 get 2, up to 28-29
        // with 13; indices 0-3 stay 0.
        int distanceBits = 0;
        for (int index = 4; index < 30; index++) {
            if (index % 2 == 0) {
                distanceBits++;
            }
            DistanceExtraBits[index] = distanceBits;
        }
        // Fixed literal codes come in four ranges of 8, 9, 7 and 8 bits, with consecutive codes
        // inside each range, e.g. symbol 0 gets 48 in 8 bits and symbol 144 gets 400 in 9 bits.
        for (int index = 0; index <= 143; index++) {
            LiteralCodes[index].Width = 48 + index;
            LiteralCodes[index].Height = 8;
        }
        for (int index = 144; index <= 255; index++) {
            LiteralCodes[index].Width = 400 + index - 144;
            LiteralCodes[index].Height = 9;
        }
        for (int index = 256; index <= 279; index++) {
            LiteralCodes[index].Width = index - 256;
            LiteralCodes[index].Height = 7;
        }
        for (int index = 280; index <= 287; index++) {
            LiteralCodes[index].Width = 192 + index - 280;
            LiteralCodes[index].Height = 8;
        }
        // All 32 distance codes are 5 bits long and equal to their index.
        for (int index = 0; index <= 31; index++) {
            DistanceCodes[index].Width = index;
            DistanceCodes[index].Height = 5;
        }
        // Must run last: MakeTrees reads the two code tables filled above.
        FixedTrees = HuffmanTables.MakeTrees(LiteralCodes, DistanceCodes);
    }
    /// <summary>
    /// Sums first[i]*second[i] over the length of first; second must be at least as long.
    /// </summary>
    internal static int DotProduct(int[] first, int[] second) {
        int sum = 0;
        for (int index = 0; index < first.Length; index++) {
            sum += first[index] * second[index];
        }
        return sum;
    }
    /// <summary>
    /// Bit count of the given symbol counts under the fixed code lengths, e.g. 10 occurrences of
    /// literal 200 cost 90 bits; extra bits are not included, and the arrays may hold at most 288
    /// and 32 entries.
    /// </summary>
    internal static int ComputeCost(int[] literalCounts, int[] distanceCounts) {
        int cost = 0;
        for (int index = 0; index < literalCounts.Length; index++) {
            cost += literalCounts[index] * LiteralCodes[index].Height;
        }
        for (int index = 0; index < distanceCounts.Length; index++) {
            cost += distanceCounts[index] * DistanceCodes[index].Height;
        }
        return cost;
    }
    /// <summary>
    /// Produces canonical codes from per-symbol bit lengths; a length of 0 marks an unused symbol
    /// and leaves its code at 0.
    /// </summary>
    internal static Extent[] BuildCodeTable(int[] lengths) {
        Extent[] codes = new Extent[lengths.Length];
        for (int index = 0; index < lengths.Length; index++) {
            codes[index].Height = lengths[index];
        }
        HuffmanTables.AssignCanonicalCodes(codes);
        return codes;
    }
    /// <summary>
    /// Assigns codes in place so shorter codes numerically precede longer ones and equal-length
    /// codes rise with symbol index. Example lengths {2,1,3,3}: the first codes for lengths 1, 2, 3
    /// are 0, 2, 6, giving codes 2 (10), 0 (0), 6 (110) and 7 (111). Needs at least one entry.
    /// </summary>
    internal static void AssignCanonicalCodes(Extent[] codes) {
        int maxLength = codes[0].Height;
        for (int index = 1; index < codes.Length; index++) {
            if (maxLength < codes[index].Height) {
                maxLength = codes[index].Height;
            }
        }
        int[] lengthCounts = new int[maxLength + 1];
        for (int index = 0; index < codes.Length; index++) {
            lengthCounts[codes[index].Height]++;
        }
        int[] nextCodes = new int[maxLength + 1];
        int code = 0;
        // Unused symbols were counted under length 0; clearing that count keeps them from shifting
        // the first code of length 1.
        lengthCounts[0] = 0;
        for (int bits = 1; bits <= maxLength; bits++) {
            // The first code of each length is the previous length's first code plus that length's
            // symbol count, shifted left by one bit.
            code = (code + lengthCounts[bits - 1]) << 1;
            nextCodes[bits] = code;
        }
        for (int index = 0; index < codes.Length; index++) {
            int length = codes[index].Height;
            if (length != 0) {
                codes[index].Width = nextCodes[length];
                nextCodes[length]++;
            }
        }
    }
    internal static NodePair MakeTrees(Extent[] literalCodes, Extent[] distanceCodes) {
        return new NodePair {
            First = HuffmanTables.BuildTree(literalCodes), 
            Second = HuffmanTables.BuildTree(distanceCodes)        };
    }
    /// <summary>
    /// Only symbols with a nonzero length enter the tree; each code carries its original array
    /// index so leaves can report it.
    /// </summary>
    internal static TreeNode BuildTree(Extent[] codes) {
        HuffmanTables.WeightedSymbol[] symbols = new HuffmanTables.WeightedSymbol[codes.Length];
        int count = 0;
        for (int index = 0; index < codes.Length; index++) {
            if (codes[index].Height > 0) {
                HuffmanTables.WeightedSymbol symbol = default(HuffmanTables.WeightedSymbol);
                symbol.Symbol = codes[index];
                symbol.Index = (ushort)index;
                symbols[count++] = symbol;
            }
        }
        return HuffmanTables.BuildNode(symbols, count, 0, 0);
    }
    /// <summary>
    /// Splits symbols recursively by the next code bit, taken from the most significant end: at a
    /// given depth the tested bit is (Width &gt;&gt; (Height - depth - 1)) &amp; 1. A symbol whose
    /// length equals depth and whose code equals the path prefix becomes this node's value, and the
    /// node returns without children. Bit 0 goes Left, bit 1 Right. Example: code 110 of length 3
    /// goes Right, Right, Left and is marked at depth 3 with prefix 6. With no symbols, an unmarked
    /// childless node results.
    /// </summary>
    private static TreeNode BuildNode(HuffmanTables.WeightedSymbol[] symbols, int count, int prefix, int depth) {
        HuffmanTables.WeightedSymbol[] left = new HuffmanTables.WeightedSymbol[count];
        HuffmanTables.WeightedSymbol[] right = new HuffmanTables.WeightedSymbol[count];
        TreeNode node = new TreeNode();
        node.IsMarked = false;
        int rightCount = 0;
        int leftCount = 0;
        for (int index = 0; index < count; index++) {
            HuffmanTables.WeightedSymbol symbol = symbols[index];
            if (symbol.Symbol.Height == depth && symbol.Symbol.Width == prefix) {
                node.IsMarked = true;
                node.Code = symbol.Index;
            } else if ((symbol.Symbol.Width >> symbol.Symbol.Height - depth - 1 & 1) != 0) {
                right[rightCount++] = symbol;
            } else {
                left[leftCount++] = symbol;
            }
        }
        if (node.IsMarked) {
            return node;
        }
        if (leftCount > 0) {
            node.Left = HuffmanTables.BuildNode(left, leftCount, prefix << 1, depth + 1);
        }
        if (rightCount > 0) {
            node.Right = HuffmanTables.BuildNode(right, rightCount, prefix << 1 | 1, depth + 1);
        }
        return node;
    }
    /// <summary>
    /// Maps a length symbol, which must be 257 to 285, to its base length and extra-bit count.
    /// </summary>
    internal static void GetLengthInfo(int code, out int baseLength, out int extraBits) {
        baseLength = HuffmanTables.LengthBase[code - 257];
        extraBits = HuffmanTables.LengthExtraBits[code - 257];
    }
    /// <summary>
    /// Finds the largest base not above length: an exact hit returns its index, otherwise
    /// BinarySearch returns the complement of the next larger entry, so ~index - 1 steps back one.
    /// Example: length 20 falls between bases 19 and 23, giving index 12, code 269, extra value 1
    /// in 2 bits. Valid for lengths 3 to 258.
    /// </summary>
    internal static void EncodeLength(int length, out int code, out int extraValue, out int extraBits) {
        int index = System.Array.BinarySearch<int>(HuffmanTables.LengthBase, length);
        if (index < 0) {
            index = ~index - 1;
        }
        code = index + 257;
        extraValue = length - HuffmanTables.LengthBase[index];
        extraBits = HuffmanTables.LengthExtraBits[index];
    }
    /// <summary>
    /// Same search over DistanceBase; distance 100 lies between 97 and 129, giving code 13 with
    /// extra value 3 in 5 bits. Distances below 1 have no entry.
    /// </summary>
    internal static void EncodeDistance(int distance, out int code, out int extraValue, out int extraBits) {
        int index = System.Array.BinarySearch<int>(HuffmanTables.DistanceBase, distance);
        if (index < 0) {
            index = ~index - 1;
        }
        code = index;
        extraValue = distance - HuffmanTables.DistanceBase[index];
        extraBits = HuffmanTables.DistanceExtraBits[index];
    }
    /// <summary>
    /// Code lengths per symbol, none longer than maxLength; symbols with zero frequency get 0.
    /// </summary>
    internal static int[] ComputeLimitedLengths(int[] frequencies, int maxLength) {
        return HuffmanTables.LengthBuilder.Build(frequencies, maxLength);
    }
    /// <summary>
    /// Same with the cap fixed at 15 bits.
    /// </summary>
    internal static int[] ComputeDefaultLengths(int[] frequencies) {
        return HuffmanTables.LengthBuilder.Build(frequencies, 15);
    }
    /// <summary>
    /// Extra-bit widths for the repeat symbols RunLengthEncode emits: 16 carries a repeat of 3-6,
    /// 17 a zero run of 3-10 and 18 a zero run of 11-138.
    /// </summary>
    internal static int GetRepeatBits(int symbol) {
        switch (symbol) {
        case 16:
            return 2;
        case 17:
            return 3;
        case 18:
            return 7;
        default:
            return 0;
        }
    }
    /// <summary>
    /// Encodes count lengths starting at lengths[offset] into a flat list where each 16, 17 or 18
    /// is directly followed by its extra value and any other entry is a plain length. Example: five
    /// 8s become 8, 16, 1; twelve 0s become 18, 1.
    /// </summary>
    internal static int[] RunLengthEncode(int[] lengths, int offset, int count) {
        IntList result = new IntList();
        int position = 0;
        while (position < count) {
            if (lengths[offset + position] == 0) {
                int run = 0;
                do {
                    run++;
                } while (position + run < count && run < 138 && lengths[offset + position + run] == 0);
                // Runs of one or two zeros are written out directly instead of as a repeat symbol.
                if (run < 3) {
                    if (run >= 1) {
                        result.Add(0);
                    }
                    if (run >= 2) {
                        result.Add(0);
                    }
                } else if (run < 11) {
                    result.Add(17);
                    result.Add(run - 3);
                } else {
                    result.Add(18);
                    result.Add(run - 11);
                }
                position += run;
            } else {
                // The value itself is always written once, because 16 repeats the previous length
                // and needs that first copy.
                int value = lengths[offset + position++];
                result.Add(value);
                int repeat = 0;
                while (position + repeat < count && repeat < 6 && lengths[offset + position + repeat] == value) {
                    repeat++;
                }
                // Fewer than three repeats stay in place and are written one by one on later
                // passes of the loop.
                if (repeat >= 3) {
                    result.Add(16);
                    result.Add(repeat - 3);
                    position += repeat;
                }
            }
        }
        return result.ToArray();
    }
    /// <summary>
    /// Sorts keys ascending and moves items in step, so items[i] still belongs to keys[i]
    /// afterward; items may be null. Equal keys keep no particular order.
    /// </summary>
    private struct ItemSorter {
        private int[] keys;
        private int[] items;
        internal ItemSorter(int[] keys, int[] items) {
            this.keys = keys;
            this.items = items;
        }
        /// <summary>
        /// Conditional swap used for the median-of-three: it swaps only when keys[first] is
        /// greater, leaving the pair in order.
        /// </summary>
        internal void Swap(int first, int second) {
            if (first == second) {
                return;
            }
            if (keys[first].CompareTo(keys[second]) > 0) {
                int key = keys[first];
                keys[first] = keys[second];
                keys[second] = key;
                if (items != null) {
                    int item = items[first];
                    items[first] = items[second];
                    items[second] = item;
                }
            }
        }
        /// <summary>
        /// After the three conditional swaps the middle slot holds the median of the low, middle
        /// and high keys, used as pivot. The partition swaps from both ends; the smaller side is
        /// then sorted recursively and the larger side by the outer loop, which keeps recursion
        /// depth logarithmic.
        /// </summary>
        internal void QuickSort(int left, int right) {
            do {
                int low = left;
                int high = right;
                int middle = low + (high - low >> 1);
                Swap(low, middle);
                Swap(low, high);
                Swap(middle, high);
                int pivot = keys[middle];
                do {
                    while (keys[low].CompareTo(pivot) < 0) {
                        low++;
                    }
                    while (pivot.CompareTo(keys[high]) < 0) {
                        high--;
                    }
                    if (low > high) {
                        break;
                    }
                    if (low < high) {
                        int key = keys[low];
                        keys[low] = keys[high];
                        keys[high] = key;
                        if (items != null) {
                            int item = items[low];
                            items[low] = items[high];
                            items[high] = item;
                        }
                    }
                    low++;
                    high--;
                } while (low <= high);
                if (high - left <= right - low) {
                    if (left < high) {
                        QuickSort(left, high);
                    }
                    left = low;
                } else {
                    if (low < right) {
                        QuickSort(low, right);
                    }
                    right = high;
                }
            } while (left < right);
        }
    }
    private sealed class LengthBuilder {
        /// <summary>
        /// Sorts a copy of frequencies ascending while order records which symbol each sorted slot
        /// came from, drops zero frequencies, computes lengths for the rest and scatters them back
        /// by symbol. A single used symbol gets length 1. Example: {0,5,1,0} leaves used weights
        /// {1,5}, both of length 1, so the result is {0,1,1,0}.
        /// </summary>
        internal static int[] Build(int[] frequencies, int maxLength) {
            int[] order = new int[frequencies.Length];
            int[] sorted = new int[frequencies.Length];
            for (int index = 0; index < order.Length; index++) {
                order[index] = index;
            }
            System.Array.Copy(frequencies, sorted, frequencies.Length);
            HuffmanTables.ItemSorter sorter = new HuffmanTables.ItemSorter(sorted, order);
            sorter.QuickSort(0, sorted.Length - 1);
            int start = 0;
            while (start < sorted.Length && sorted[start] == 0) {
                start++;
            }
            int[] used = new int[sorted.Length - start];
            System.Array.Copy(sorted, start, used, 0, used.Length);
            int[] lengths;
            if (used.Length == 0) {
                lengths = new int[0];
            } else if (used.Length == 1) {
                lengths = new int[] { 1 };
            } else {
                lengths = PackageMerge(used, maxLength);
            }
            int[] result = new int[frequencies.Length];
            for (int index = 0; index < lengths.Length; index++) {
                result[order[index + start]] = lengths[index];
            }
            return result;
        }
        /// <summary>
        /// Package-merge over ascending weights: levels[0] holds the weights, and each higher level
        /// merges pairwise sums of the level below with the weights again. Then 2(n-1) items are
        /// taken from the top level; each weight taken adds one to its length, and each package
        /// taken needs two items from the level below. Example: weights {1,2,3} with maxLength 2
        /// give level 1 = {1,2,3,3}; taking four adds one to every weight plus one package, taking
        /// two at level 0 adds to weights 1 and 2, so lengths are {2,2,1}.
        /// </summary>
        private static int[] PackageMerge(int[] weights, int maxLength) {
            int count = weights.Length;
            int[][] levels = new int[maxLength][];
            levels[0] = weights;
            int[] packages = new int[weights.Length / 2];
            for (int index = 0; index < packages.Length; index++) {
                packages[index] = weights[index * 2] + weights[index * 2 + 1];
            }
            for (int level = 1; level < maxLength; level++) {
                int[] merged = Merge(packages, weights);
                levels[level] = merged;
                packages = new int[merged.Length / 2];
                for (int index = 0; index < packages.Length; index++) {
                    packages[index] = merged[index * 2] + merged[index * 2 + 1];
                }
            }
            int[] lengths = new int[count];
            int take = count - 1;
            for (int level = maxLength - 1; level >= 0; level--) {
                int[] row = levels[level];
                int packagesTaken = 0;
                int item = 0;
                for (int index = 0; index < take * 2; index++) {
                    // Weights are matched by value in order; this works because Merge puts a
                    // weight before an equal package, so each weight appears ahead of packages
                    // with the same value.
                    if (item < weights.Length && weights[item] == row[index]) {
                        lengths[item]++;
                        item++;
                    } else {
                        packagesTaken++;
                    }
                }
                take = packagesTaken;
            }
            return lengths;
        }
        /// <summary>
        /// Two-way merge of ascending arrays; on ties the second array's element goes first, which
        /// PackageMerge depends on.
        /// </summary>
        private static int[] Merge(int[] first, int[] second) {
            int[] result = new int[first.Length + second.Length];
            int firstIndex = 0;
            int secondIndex = 0;
            int resultIndex = 0;
            while (firstIndex < first.Length && secondIndex < second.Length) {
                if (first[firstIndex] < second[secondIndex]) {
                    result[resultIndex++] = first[firstIndex++];
                } else {
                    result[resultIndex++] = second[secondIndex++];
                }
            }
            while (firstIndex < first.Length) {
                result[resultIndex++] = first[firstIndex++];
            }
            while (secondIndex < second.Length) {
                result[resultIndex++] = second[secondIndex++];
            }
            return result;
        }
    }
    /// <summary>
    /// Pairs a code with its symbol index while BuildNode partitions symbols; the ushort index
    /// limits tables to 65536 entries.
    /// </summary>
    private struct WeightedSymbol {
        internal Extent Symbol;
        internal ushort Index;
    }
}
