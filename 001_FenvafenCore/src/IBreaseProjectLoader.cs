/*
 * Declares how a project is read from a .cbz archive, from a file path or from an already open
 * stream. It comes in two styles: methods that return the BreaseProject directly, and Try methods
 * that return a CbzLoadResult and accept optional CbzLoadOptions.
 */
using System.IO;
using Fenvafen.Core.Models;
using Fenvafen.Core.Readers;

namespace Fenvafen.Core
{
    /// <summary>
    /// Abstraction for loading a BrEaseProject from a .cbz file
    /// or from a Stream (e.g. from the iOS document picker).
    /// </summary>
    public interface IBreaseProjectLoader
    {
        /// <summary>
        /// Loads a project from a plain .cbz path on the local file system.
        /// </summary>
        /// <param name="filePath">Full path to the .cbz file.</param>
        /// <returns>Populated BreaseProject instance.</returns>
        BreaseProject LoadFromCbz(string filePath);

        /// <summary>
        /// Loads a project from a compressed .cbz stream (e.g. iOS security-scoped file).
        /// </summary>
        /// <param name="cbzStream">Readable stream for the .cbz archive.</param>
        /// <param name="fileNameHint">
        /// Optional original filename (used for diagnostics/help/version logging).
        /// </param>
        BreaseProject LoadFromStream(Stream cbzStream, string? fileNameHint = null);

        // Softer alternatives that return a CbzLoadResult instead of throwing
        // on a malformed/missing entry. Callers that don't care (desktop current
        // behavior) can keep using LoadFromCbz / LoadFromStream above.
        CbzLoadResult TryLoadFromCbz(string filePath, CbzLoadOptions? options = null);
        /// <summary>
        /// Nothing here states whether cbzStream is disposed or rewound, so callers must not rely
        /// on either.
        /// </summary>
        CbzLoadResult TryLoadFromStream(Stream cbzStream, string? fileNameHint = null, CbzLoadOptions? options = null);
    }
}
