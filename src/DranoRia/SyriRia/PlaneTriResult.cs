/*
 * Three outcomes, front, back or split, of a plane and triangle test.
 */
namespace DranoRia.SyriRia
{
    public enum PlaneTriResult
    {
        PTR_FRONT,
        PTR_BACK,
        PTR_SPLIT
    };
}
