/*
 * Runs Program.Main end to end against XML rate files written to temp paths, and checks its exit
 * code and console text. The files cover 1–4 March, and the tests check the cheapest combination,
 * the case where no combination covers the period, and the error messages.
 */
namespace CalculateLowestRate.Tests
{
    using System;
    using System.IO;
    using Xunit;

    public class ProgramTests
    {
        /// <summary>
        /// Wraps the given rate elements in a rates root whose span is 1–4 March, writes them to a
        /// new temp file and returns its path. The file is not deleted afterwards.
        /// </summary>
        private static string Write(string Rates)
        {
            string strPath = Path.GetTempFileName();

            File.WriteAllText(strPath, "<rates xmlns=\"http://localhost/myChamberDev/Rates.xsd\" FromDate=\"2026-03-01\" ToDate=\"2026-03-04\">" + Rates + "</rates>");
            return strPath;
        }

        /// <summary>
        /// Out and Error both go to the same StringWriter, so messages from either stream end up in
        /// Output. The finally block restores both streams even if Main throws, and sets Output
        /// before the method returns.
        /// </summary>
        private static int Run(out string Output, params string[] Args)
        {
            StringWriter objOut = new StringWriter();
            TextWriter objOldOut = Console.Out, objOldError = Console.Error;

            Console.SetOut(objOut);
            Console.SetError(objOut);
            try
            {
                return Program.Main(Args);
            }
            finally
            {
                Console.SetOut(objOldOut);
                Console.SetError(objOldError);
                Output = objOut.ToString();
            }
        }

        [Fact]
        public void PrintsTheLowestCombination()
        {
            string strOutput;
            // Rate 1 costs 400 over the four days. Rate 2 costs 80 + 90 = 170 for 1–2 March and
            // rate 3 costs 85 + 95 = 180 for 3–4 March, so together they give the expected 350.
            // Rate 4 spans the same days as rate 1 but costs 110 a day, so it is reported as not
            // included.
            string strPath = Write(
                "<rate FromDate=\"2026-03-01\" ToDate=\"2026-03-04\" RateId=\"1\"><amount>100</amount></rate>" +
                "<rate FromDate=\"2026-03-01\" ToDate=\"2026-03-02\" RateId=\"2\"><amount>80</amount><amount>90</amount></rate>" +
                "<rate FromDate=\"2026-03-03\" ToDate=\"2026-03-04\" RateId=\"3\"><ratePart startingDay=\"1\" days=\"1\" amount=\"85\" /><ratePart startingDay=\"2\" days=\"1\" amount=\"95\" /></rate>" +
                "<rate FromDate=\"2026-03-01\" ToDate=\"2026-03-04\" RateId=\"4\"><amount>110</amount></rate>");

            Assert.Equal(0, Run(out strOutput, strPath));
            Assert.Contains("Rate 4 was not included.", strOutput);
            Assert.Contains("Total Rate: 350\n", strOutput);
            Assert.Contains("   - Daily Rate: $95, Total Amount: $95", strOutput);
        }

        [Fact]
        public void SaysWhenNoCombinationCoversThePeriod()
        {
            string strOutput;

            // The rate ends on 3 March, so 4 March is uncovered. This still exits with code 0, not
            // with an error.
            Assert.Equal(0, Run(out strOutput, Write("<rate FromDate=\"2026-03-01\" ToDate=\"2026-03-03\" RateId=\"1\"><amount>100</amount></rate>")));
            Assert.StartsWith("No combination of rates covers the whole period", strOutput);
        }

        [Fact]
        public void SaysWhatFailed()
        {
            string strOutput;

            // The failures checked are: no arguments, a missing file, a rate starting before the
            // span, and ratePart elements covering two of four days. Each exits with 1, and no
            // stack trace text (" at ") is printed.
            Assert.Equal(1, Run(out strOutput));
            Assert.StartsWith("Usage", strOutput);
            Assert.Equal(1, Run(out strOutput, "missing.xml"));
            Assert.Contains("missing.xml", strOutput);
            Assert.Equal(1, Run(out strOutput, Write("<rate FromDate=\"2026-02-28\" ToDate=\"2026-03-04\" RateId=\"1\"><amount>100</amount></rate>")));
            Assert.Contains("is not within the date span", strOutput);
            Assert.Equal(1, Run(out strOutput, Write("<rate FromDate=\"2026-03-01\" ToDate=\"2026-03-04\" RateId=\"1\"><ratePart startingDay=\"1\" days=\"2\" amount=\"90\" /></rate>")));
            Assert.StartsWith("Invalid definition of RateElements", strOutput);
            Assert.DoesNotContain(" at ", strOutput);
        }
    }
}
