/*
 * Internal LitJson positions: inside an array, an object, a property, or a value.
 */
namespace LitJson
{
    enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
