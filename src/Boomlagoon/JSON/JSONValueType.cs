/*
 * Names the six kinds of value a JSON document can hold.
 */
namespace Boomlagoon.JSON
{
	using System;
	
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}
}
