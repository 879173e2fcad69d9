/*
 * JSON parsing options: the floating-point width for numbers, and the six kinds of value a JSON
 * node can hold.
 */
namespace YMMJSONUtils
{
    public enum FloatSize
    {
        Double,
        Single
    }

    public enum JObjectKind
    {
        Object,
        Array,
        String,
        Number,
        Boolean,
        Null
    }
}
