/*
 * Declares an empty internal class whose only member is a parameterless constructor.
 */
namespace CommonAppBaseSharedProject
{
    class TheTest
    {
        public TheTest()
        {
        }
    }
}
