/*
 * Holds one AS_Environment reference in a static field shared across the program.
 */
using UnityEngine;

public static class AS_SniperKit {

	public static AS_Environment Environment;
}
