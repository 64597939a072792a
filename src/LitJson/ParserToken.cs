/*
 * Internal LitJson parser symbols. None is 65536 and each later member counts up by one, ending
 * with Epsilon at 65554.
 */
namespace LitJson
{
    internal enum ParserToken
    {
        None = 65536,
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,

        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,

        End,

        Epsilon
    }
}
