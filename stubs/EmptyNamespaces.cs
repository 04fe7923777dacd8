// Stand-in for plug-in namespaces (MySDK, P31RestKit, SWS) that the scripts import and use nothing
// from: they only need to exist.
namespace MySDK {
}

namespace P31RestKit {
}

namespace SWS {
}
