/*
 * Delegate that reports progress for an id and takes a boolean result callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(String id, double progress, Action<bool> callback);
}
