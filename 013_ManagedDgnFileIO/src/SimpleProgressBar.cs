/*
 * Declares the callback type that PopulateCache receives for reporting load progress.
 */
using Bentley.DgnFileIO;
using Bentley.Ustn;

public delegate void UpdateLoadProgressDelegate(double fractionComplete);
