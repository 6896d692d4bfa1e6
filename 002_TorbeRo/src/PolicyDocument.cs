using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using TorbeRo.Explorer.Console.Properties;

/// <summary>
/// An access policy (bucket policy or IAM policy) as its JSON text holds it: version, id and
/// statements.
/// </summary>
public class PolicyDocument
{
    public string Version = "2012-10-17";
    public string Id;
    public List<NodeTag> Statements = new List<NodeTag>();

    /// <summary>
    /// Reads the policy JSON; refuses text that is not JSON and statements without an action.
    /// </summary>
    public static PolicyDocument Parse(string text)
    {
        var json = new PolicyReader(new StringReader(text)).Read() as IDictionary<string, object>;
        if (json == null)
            throw new FormatException(string.Format(Resources.strPolicyNotJson, text));
        var document = new PolicyDocument();
        document.Version = (string)Get(json, "Version") ?? document.Version;
        document.Id = (string)Get(json, "Id");
        foreach (object statement in NodeTag.List(Get(json, "Statement")))
            document.Statements.Add(NodeTag.Create(statement as IDictionary<string, object>));
        return document;
    }

    internal static object Get(IDictionary<string, object> json, string name)
    {
        object value;
        return json.TryGetValue(name, out value) ? value : null;
    }

    /// <summary>
    /// The policy JSON.
    /// </summary>
    public override string ToString()
    {
        var json = new Dictionary<string, object>();
        json["Version"] = Version;
        if (Id != null)
            json["Id"] = Id;
        var statements = new List<object>();
        foreach (NodeTag statement in Statements)
            statements.Add(statement.ToJson());
        json["Statement"] = statements;
        return new JavaScriptSerializer().Serialize(json);
    }
}

/// <summary>
/// Reads JSON text into dictionaries, lists, strings, numbers and booleans.
/// </summary>
public class PolicyReader
{
    private readonly TextReader m_reader;

    public PolicyReader(TextReader reader)
    {
        m_reader = reader;
    }

    public object Read()
    {
        string text = m_reader.ReadToEnd();
        try
        {
            return new JavaScriptSerializer().DeserializeObject(text);
        }
        catch (ArgumentException ex)
        {
            throw new FormatException(string.Format(Resources.strPolicyNotJson, ex.Message), ex);
        }
        catch (InvalidOperationException ex)
        {
            throw new FormatException(string.Format(Resources.strPolicyNotJson, ex.Message), ex);
        }
    }
}

/// <summary>
/// The effect of a statement.
/// </summary>
public enum PolicyEffect
{
    Allow,
    Deny
}

/// <summary>
/// One statement of a policy: effect (Effect), actions (Actions) or all actions except
/// (NotActions), principals, resources and conditions.
/// </summary>
public class NodeTag
{
    public string Sid;
    public PolicyEffect Effect;
    public List<string> Actions;
    public List<string> NotActions;
    public PrincipalSelection Principals;
    public List<string> ResourceItems;
    public PolicyDocument2 Condition;

    /// <summary>
    /// Reads one statement's JSON from the reader.
    /// </summary>
    public static NodeTag Instantiate(PolicyReader reader)
    {
        return Create(reader.Read() as IDictionary<string, object>);
    }

    internal static NodeTag Create(IDictionary<string, object> json)
    {
        if (json == null)
            throw new FormatException(string.Format(Resources.strPolicyNotJson, string.Empty));
        var statement = new NodeTag();
        statement.Sid = (string)PolicyDocument.Get(json, "Sid");
        statement.Effect = "Deny".Equals(PolicyDocument.Get(json, "Effect")) ? PolicyEffect.Deny : PolicyEffect.Allow;
        statement.Actions = Strings(PolicyDocument.Get(json, "Action"));
        statement.NotActions = Strings(PolicyDocument.Get(json, "NotAction"));
        if (statement.Actions.Count == 0 && statement.NotActions.Count == 0)
            throw new FormatException(Resources.strStatementWithoutAction);
        // Only the list the statement uses is kept, so the tree knows which one it shows.
        if (statement.NotActions.Count == 0)
            statement.NotActions = null;
        else if (statement.Actions.Count == 0)
            statement.Actions = null;
        statement.ResourceItems = Strings(PolicyDocument.Get(json, "Resource"));
        object principal = PolicyDocument.Get(json, "Principal");
        if (principal != null)
        {
            statement.Principals = new PrincipalSelection();
            var principals = principal as IDictionary<string, object>;
            statement.Principals.AwsAccounts = principals == null ? Strings(principal) : Strings(PolicyDocument.Get(principals, "AWS"));
            statement.Principals.CanonicalUsers = principals == null ? new List<string>() : Strings(PolicyDocument.Get(principals, "CanonicalUser"));
        }
        var condition = PolicyDocument.Get(json, "Condition") as IDictionary<string, object>;
        if (condition != null)
            statement.Condition = PolicyDocument2.Create(condition);
        return statement;
    }

    internal static IEnumerable List(object value)
    {
        if (value == null)
            return new object[0];
        return value is IList ? (IEnumerable)value : new[] { value };
    }

    private static List<string> Strings(object value)
    {
        var strings = new List<string>();
        foreach (object item in List(value))
            strings.Add(Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture));
        return strings;
    }

    internal Dictionary<string, object> ToJson()
    {
        var json = new Dictionary<string, object>();
        if (Sid != null)
            json["Sid"] = Sid;
        json["Effect"] = Effect.ToString();
        if (Principals != null && (Principals.AwsAccounts.Count > 0 || Principals.CanonicalUsers.Count > 0))
        {
            var principals = new Dictionary<string, object>();
            if (Principals.AwsAccounts.Count > 0)
                principals["AWS"] = Principals.AwsAccounts;
            if (Principals.CanonicalUsers.Count > 0)
                principals["CanonicalUser"] = Principals.CanonicalUsers;
            json["Principal"] = principals;
        }
        if (NotActions != null && NotActions.Count > 0)
            json["NotAction"] = NotActions;
        else
            json["Action"] = Actions;
        if (ResourceItems != null && ResourceItems.Count > 0)
            json["Resource"] = ResourceItems;
        if (Condition != null && Condition.ConditionCollection != null && Condition.ConditionCollection.Count > 0)
            json["Condition"] = Condition.ToJson();
        return json;
    }
}

/// <summary>
/// The principals of a statement: AWS accounts (or "*") and canonical users.
/// </summary>
public class PrincipalSelection
{
    public List<string> AwsAccounts = new List<string>();
    public List<string> CanonicalUsers = new List<string>();
}

public static class PrincipalFormat
{
    /// <summary>
    /// An S3 canonical user id: 64 hexadecimal digits.
    /// </summary>
    public static bool IsCanonicalUser(string principal)
    {
        if (principal == null || principal.Length != 64)
            return false;
        foreach (char c in principal)
        {
            if (!Uri.IsHexDigit(c))
                return false;
        }
        return true;
    }
}

/// <summary>
/// The conditions of a statement, one block per condition key.
/// </summary>
public class PolicyDocument2
{
    public List<PolicyBlock> ConditionCollection = new List<PolicyBlock>();

    /// <summary>
    /// The JSON groups conditions by operator ({"IpAddress": {"aws:SourceIp": [...]}}); the blocks
    /// group them by key.
    /// </summary>
    internal static PolicyDocument2 Create(IDictionary<string, object> json)
    {
        var conditions = new PolicyDocument2();
        foreach (KeyValuePair<string, object> op in json)
        {
            var keys = op.Value as IDictionary<string, object>;
            if (keys == null)
                throw new FormatException(string.Format(Resources.strPolicyNotJson, op.Key));
            foreach (KeyValuePair<string, object> key in keys)
            {
                PolicyBlock block = conditions.ConditionCollection.Find(b => b.Type == key.Key);
                if (block == null)
                {
                    block = new PolicyBlock { Type = key.Key };
                    conditions.ConditionCollection.Add(block);
                }
                var condition = new Condition { Operator = op.Key };
                foreach (object value in NodeTag.List(key.Value))
                    condition.Values.Add(value);
                block.SettingCollection.Add(condition);
            }
        }
        return conditions;
    }

    internal Dictionary<string, object> ToJson()
    {
        var json = new Dictionary<string, object>();
        foreach (PolicyBlock block in ConditionCollection)
        {
            foreach (Condition condition in block.SettingCollection)
            {
                if (!json.ContainsKey(condition.Operator))
                    json[condition.Operator] = new Dictionary<string, object>();
                ((Dictionary<string, object>)json[condition.Operator])[block.Type] = condition.Values;
            }
        }
        return json;
    }
}

/// <summary>
/// The conditions on one key (Type), each an operator with its values.
/// </summary>
public class PolicyBlock
{
    public string Type;
    public List<Condition> SettingCollection = new List<Condition>();
}

public class Condition
{
    public string Operator;
    public List<object> Values = new List<object>();
}

/// <summary>
/// A name pair that the user can check in a list.
/// </summary>
public class SelectableItem : NamePair
{
    public bool IsChecked;

    public SelectableItem(string primaryName, string secondaryName, string note)
        : base(primaryName, secondaryName, note)
    {
    }
}
