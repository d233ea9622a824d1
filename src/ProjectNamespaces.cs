// The project's own namespaces, named by the scripts' `using` lines; no class lives in them yet.
namespace com.brilaro.maths {
}

namespace com.brilaro.core {
}

namespace com.brilaro.player {
}

namespace com.brilaro.analytics {
}
