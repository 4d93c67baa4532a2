using System.Runtime.CompilerServices;

// 002 (Nokia.Analytics, the other version of this library) uses the few internal classes of this one that
// need nothing of either library's own (AACBinarySignature, JsonProtocolConstants) directly.
[assembly: InternalsVisibleTo("Nokia.Analytics")]
