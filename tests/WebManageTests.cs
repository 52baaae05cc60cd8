/*
 * Checks small helpers: number recognition, tag stripping and the generation of unique names.
 */
using System;
using Xunit;

namespace RaltaRo.Tests
{
    public class WebManageTests
    {
        [Fact]
        public void IsNumberTakesNumbersAndRefusesOtherStrings()
        {
            Assert.True(WebManage.IsNumber("123"));
            // A minus sign and one decimal point are accepted, but a second point or dashes inside
            // the number are not.
            Assert.True(WebManage.IsNumber("-1.5"));
            Assert.False(WebManage.IsNumber("1.2.3"));
            Assert.False(WebManage.IsNumber("1-2-3"));
            Assert.False(WebManage.IsNumber("12a"));
        }

        [Fact]
        public void StripHtmlRemovesTags()
        {
            Assert.Equal("ab", WebManage.striphtml("<p class=\"x\">a<br/>b</p>"));
        }

        [Fact]
        public void UniqueNamesAreTimeStampsAndNewGuids()
        {
            string before = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // The stamps are fixed-width yyyyMMddHHmmssfff strings, so comparing them as text
            // follows time order. The name must fall between the times taken around the call.
            Assert.InRange(File.GetUniqueFileName(), before, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            Assert.InRange(WebManage.GetUniqueFileName(), before, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            Guid first = Guid.Parse(WebManage.GetNewNewsGuid());
            Assert.NotEqual(first, Guid.Parse(WebManage.GetNewNewsGuid()));
        }
    }
}
