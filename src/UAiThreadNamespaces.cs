// Namespaces of the event scripts that some files import; nothing in them is used yet.
namespace UAiThreadData { }
namespace ActionCode { }
namespace StaticAlgorithm { }
