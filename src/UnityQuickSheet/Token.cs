/*
 * An immutable pair of a TokenType and its string value, both set only by the constructor.
 */
using UnityEngine;
using System;

namespace UnityQuickSheet
{
	public class Token
	{
		public Token(TokenType type, string value) {
			Value = value;
			Type = type;
		}

		public string Value { get; private set; }
		
		public TokenType Type { get; private set; }
	}
}
