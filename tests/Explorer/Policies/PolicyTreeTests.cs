using System;
using TorbeRo.Explorer.Console.IAM;
using Xunit;

namespace Tests.Explorer.Policies
{
    public class PolicyTreeTests
    {
        [Fact]
        public void TreeGivesBackTheDocumentItShows()
        {
            const string text = "{\"Version\":\"2012-10-17\",\"Statement\":[" +
                "{\"Effect\":\"Allow\",\"Principal\":{\"AWS\":[\"123456789012\"]},\"Action\":[\"s3:GetObject\"],\"Resource\":[\"arn:aws:s3:::b/*\"]," +
                "\"Condition\":{\"IpAddress\":{\"aws:SourceIp\":[\"10.0.0.0/8\"]}}}," +
                "{\"Effect\":\"Deny\",\"NotAction\":[\"s3:ListBucket\"],\"Resource\":[\"arn:aws:s3:::b\"]}]}";
            using (var editor = new PolicyEditor())
            {
                editor.PolicyText = text;

                Assert.Equal(text, editor.PolicyText);
                Assert.False(editor.Modified());
            }
        }

        [Theory]
        [InlineData("{\"Version\":\"2012-10-17\",\"Statement\":[{\"Effect\":\"Allow\"")]
        [InlineData("{\"Version\":\"2012-10-17\",\"Statement\":[{\"Effect\":\"Allow\",\"Resource\":[\"arn:aws:s3:::b\"]}]}")]
        public void MalformedPolicyOrStatementWithoutActionIsRefused(string text)
        {
            Assert.Throws<FormatException>(() => PolicyDocument.Parse(text));
        }
    }
}
