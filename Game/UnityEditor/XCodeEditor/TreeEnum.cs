/*
 * Declares six named constants, ABSOLUTE through SOURCE_ROOT, with default values zero to five.
 */
using UnityEditor;
using UnityEditor.XCodeEditor;

namespace UnityEditor.XCodeEditor
{
	public enum TreeEnum
	{
		ABSOLUTE,
		GROUP,
		BUILT_PRODUCTS_DIR,
		DEVELOPER_DIR,
		SDKROOT,
		SOURCE_ROOT
	}
}
