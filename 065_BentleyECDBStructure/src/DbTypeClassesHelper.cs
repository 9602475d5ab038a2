/*
 * A static-only helper, not instantiable because its constructor is private, that tells whether a
 * DbType is one of the four string kinds: ANSI or Unicode, variable or fixed length.
 */
using System;
using System.Data;

namespace Bentley.EC.DBStructure
{
	public sealed class DbTypeClassesHelper
	{
        private DbTypeClassesHelper()
        {
        }

        public static bool IsString(DbType type)
        {
            switch (type)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                    return true;
            }
            return false;
        }
	}
}
