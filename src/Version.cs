/*
 * Holds the version label and a release name as static strings.
 */
using System;

public static class Version {
	internal static string versionString = "Ver. 1.0.1.7";
	internal static string versionName = "April 27 2014";
}
