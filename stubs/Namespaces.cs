// Stand-in for the ad network's and the plugin toolkit's namespaces: the scripts only name them in
// `using` lines.
namespace MoPub {
}

namespace P31RestKit {
}
