// Stand-in for the ArabicSupport library (not the library): norunMain imports the namespace and
// calls nothing from it, so the namespace alone stands here.
namespace ArabicSupport
{
    static class Namespace { }
}
