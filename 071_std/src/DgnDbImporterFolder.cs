/*
 * Pairs a folder location string with a version and has no behavior.
 */
using System;

internal class DgnDbImporterFolder
    {
    internal String Location;
    internal System.Version Version;
    }
