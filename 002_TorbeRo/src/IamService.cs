using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Amazon.Runtime;
using TorbeRo.Explorer.Console.PolicyEditor;
using TorbeRo.S3Client.IAM;

/// <summary>
/// The IAM users and groups of an account.
/// </summary>
// ReSharper disable once CheckNamespace
public class IamService
{
    private static readonly XNamespace Ns = IamClient.Xmlns;
    private readonly IamClient m_client;

    private IamService(IamClient client)
    {
        m_client = client;
    }

    public static IamService Create(AWSCredentials credentials, ClientConfig config)
    {
        return new IamService(new IamClient(credentials, config));
    }

    internal IamClient Client
    {
        get { return m_client; }
    }

    public IamUser CreateUser(string name, string path)
    {
        m_client.Call("CreateUser", "UserName", name, "Path", path);
        return new IamUser(this, name);
    }

    public IamUser GetUser(string name)
    {
        return new IamUser(this, (string)m_client.Call("GetUser", "UserName", name).Descendants(Ns + "UserName").First());
    }

    /// <summary>
    /// What identifies the user to sign in: its ARN.
    /// </summary>
    public string GetUserInfo(string name)
    {
        return (string)m_client.Call("GetUser", "UserName", name).Descendants(Ns + "Arn").First();
    }

    public List<IamUser> ListUsers()
    {
        return m_client.Call("ListUsers").Descendants(Ns + "UserName").Select(e => new IamUser(this, e.Value)).ToList();
    }

    public List<IamGroup> ListGroups()
    {
        return m_client.Call("ListGroups").Descendants(Ns + "GroupName").Select(e => new IamGroup(this, e.Value)).ToList();
    }
}

/// <summary>
/// A user or group, which holds inline policies.
/// </summary>
// ReSharper disable once CheckNamespace
public abstract class IamPrincipal
{
    protected readonly IamService m_service;
    private readonly string m_name;
    private readonly string m_kind;

    protected IamPrincipal(IamService service, string name, string kind)
    {
        m_service = service;
        m_name = name;
        m_kind = kind;
    }

    public string GetName()
    {
        return m_name;
    }

    /// <summary>
    /// Creates or replaces the inline policy of that name.
    /// </summary>
    public IamPolicy AddPolicy(string policyName, string document)
    {
        m_service.Client.Call("Put" + m_kind + "Policy", m_kind + "Name", m_name, "PolicyName", policyName, "PolicyDocument", document);
        return new IamPolicy(this, policyName, document);
    }

    public void DeletePolicy(IamPolicy policy)
    {
        m_service.Client.Call("Delete" + m_kind + "Policy", m_kind + "Name", m_name, "PolicyName", policy.Name);
    }

    public List<IamPolicy> ListPolicies()
    {
        return m_service.Client.Call("List" + m_kind + "Policies", m_kind + "Name", m_name)
            .Descendants(IamClient.Xmlns + "member").Select(e => new IamPolicy(this, e.Value, null)).ToList();
    }

    /// <summary>
    /// The text of an inline policy (IAM gives it URL-encoded).
    /// </summary>
    public string GetPolicyDocument(string policyName)
    {
        XElement answer = m_service.Client.Call("Get" + m_kind + "Policy", m_kind + "Name", m_name, "PolicyName", policyName);
        return Uri.UnescapeDataString((string)answer.Descendants(IamClient.Xmlns + "PolicyDocument").First());
    }

    public override string ToString()
    {
        return m_name;
    }
}

// ReSharper disable once CheckNamespace
public class IamUser : IamPrincipal
{
    public IamUser(IamService service, string name)
        : base(service, name, "User")
    {
    }

    /// <summary>
    /// The user's console password, or null when it has none.
    /// </summary>
    public LoginProfile GetLoginProfile()
    {
        try
        {
            m_service.Client.Call("GetLoginProfile", "UserName", GetName());
            return new LoginProfile(this);
        }
        catch (IamException ex)
        {
            if (ex.Code != ErrorCode.NoSuchEntity)
                throw;
            return null;
        }
    }

    public void CreateLoginProfile(string password)
    {
        m_service.Client.Call("CreateLoginProfile", "UserName", GetName(), "Password", password);
    }

    public class LoginProfile
    {
        private readonly IamUser m_user;

        public LoginProfile(IamUser user)
        {
            m_user = user;
        }

        public void UpdatePassword(string password)
        {
            m_user.m_service.Client.Call("UpdateLoginProfile", "UserName", m_user.GetName(), "Password", password);
        }
    }
}

// ReSharper disable once CheckNamespace
public class IamGroup : IamPrincipal
{
    public IamGroup(IamService service, string name)
        : base(service, name, "Group")
    {
    }
}

/// <summary>
/// An inline policy of a user or group, loaded and saved through the policy editor.
/// </summary>
// ReSharper disable once CheckNamespace
public class IamPolicy : PolicySource
{
    private readonly IamPrincipal m_owner;

    public IamPolicy(IamPrincipal owner, string name, string text)
    {
        m_owner = owner;
        Name = name;
        m_text = text;
    }

    public string Name { get; private set; }

    public override void Load()
    {
        m_text = m_owner.GetPolicyDocument(Name);
    }

    public override void SetDocument(string text)
    {
        m_owner.AddPolicy(Name, text);
        m_text = text;
    }

    public override void Delete()
    {
        m_owner.DeletePolicy(this);
        m_text = null;
    }
}
