/*
 * Declares the public class SpireXLS, which has no fields or methods.
 */
namespace AssistantClass
{
   public class SpireXLS
    {

    }
}
