/*
 * Builds the SELECT for one entity type from a tree of Condition objects, an ORDER BY list and a
 * row limit. A caller takes the root condition from NewCondition, adds terms and nested groups,
 * and then StreamContext hands ToSql the type's EntityMap and an empty argument list.
 * Condition.ToSql appends each term's value to that shared list and names it @p followed by the
 * list's count at that moment, so the placeholders match the parameters that StreamContext.Command
 * binds by position.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject.Mapping;

namespace Dot.StreamObject
{
  /// <summary>
  /// What to read of one entity type: its WHERE, its order and how many rows.
  /// </summary>
  public class CriteriaRetrieve
  {
    /// <summary>
    /// Starts empty, so ToSql adds no WHERE until terms are added; NewCondition replaces it,
    /// dropping any terms added to the earlier root.
    /// </summary>
    private Condition _Condition = new Condition();
    private List<string> _OrderBy = new List<string>();

    public CriteriaRetrieve(Type objEntityType)
    {
      this.EntityType = objEntityType;
    }

    public Type EntityType { get; }

    /// <summary>
    /// rows read at most, 0: no limit.
    /// </summary>
    public int Top { get; set; }

    public Condition NewCondition()
    {
      this._Condition = new Condition();
      return this._Condition;
    }

    public void OrderBy(string cColumn, bool bolAscending)
    {
      // Example: OrderBy("ADJHDTM.ADJ_NO", false) adds "ADJHDTM"."ADJ_NO" DESC; entries are joined
      // in call order.
      this._OrderBy.Add(EntityMap.QuoteName(cColumn) + (bolAscending ? " ASC" : " DESC"));
    }

    internal string ToSql(EntityMap objMap, List<object> objArgs)
    {
      string cSql = objMap.SelectSql();
      // The WHERE must be built before any other value goes into objArgs, because the condition
      // numbers its placeholders from objArgs.Count.
      string cWhere = this._Condition.ToSql(objArgs);
      if (cWhere != "") cSql += " WHERE " + cWhere;
      if (this._OrderBy.Count > 0) cSql += " ORDER BY " + string.Join(", ", this._OrderBy);
      // A Top of 0 or below adds no LIMIT.
      if (this.Top > 0) cSql += " LIMIT " + this.Top;
      return cSql;
    }
  }

  /// <summary>
  /// A WHERE: its own terms are ANDed; its nested groups are ORed among themselves and ANDed to the rest.
  /// </summary>
  public class Condition
  {
    private List<KeyValuePair<string, object>> _Terms = new List<KeyValuePair<string, object>>();
    private List<Condition> _Groups = new List<Condition>();

    public void Equals(string cColumn, object objValue)
    {
      this._Terms.Add(new KeyValuePair<string, object>(EntityMap.QuoteName(cColumn) + " = ", objValue));
    }

    public void GreaterThan(string cColumn, object objValue)
    {
      this._Terms.Add(new KeyValuePair<string, object>(EntityMap.QuoteName(cColumn) + " > ", objValue));
    }

    public void LessThan(string cColumn, object objValue)
    {
      this._Terms.Add(new KeyValuePair<string, object>(EntityMap.QuoteName(cColumn) + " < ", objValue));
    }

    /// <summary>
    /// column LIKE value; nothing where the column is empty.
    /// </summary>
    public void Expression(string cColumn, object objValue)
    {
      if (string.IsNullOrEmpty(cColumn)) return;
      this._Terms.Add(new KeyValuePair<string, object>(EntityMap.QuoteName(cColumn) + " LIKE ", objValue));
    }

    public Condition NewCondition()
    {
      Condition objCondition = new Condition();
      // The group is registered before the caller fills it; a group left empty yields "" and ToSql
      // drops it.
      this._Groups.Add(objCondition);
      return objCondition;
    }

    internal string ToSql(List<object> objArgs)
    {
      List<string> objParts = new List<string>();
      foreach (KeyValuePair<string, object> objTerm in this._Terms)
      {
        // Example: with two values already in objArgs, this term becomes "COMP_CODE" = @p2 and its
        // value is stored at index 2.
        objParts.Add(objTerm.Key + "@p" + objArgs.Count);
        objArgs.Add(EntityMap.ToDb(objTerm.Value));
      }
      List<string> objGroups = new List<string>();
      foreach (Condition objGroup in this._Groups)
      {
        // Nested groups share the same objArgs, so their placeholders continue the numbering after
        // this level's terms.
        string cGroup = objGroup.ToSql(objArgs);
        if (cGroup != "") objGroups.Add("(" + cGroup + ")");
      }
      // Example: terms a and b with groups g1 and g2 give a = @p0 AND b = @p1 AND ((g1) OR (g2));
      // a condition with nothing in it gives "".
      if (objGroups.Count > 0) objParts.Add("(" + string.Join(" OR ", objGroups) + ")");
      return string.Join(" AND ", objParts);
    }
  }
}
