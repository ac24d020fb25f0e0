/*
 * Declares enums listing join kinds, initialization stages and two relation levels.
 */
namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    public enum JoinType {Inner, Left, Right};

    public enum InitializeLevel{None, FirstStart, SecondStart, FirstEnd, SecondEnd};

    public enum DataRelationLevel { Main, Sub };
}
