/*
 * Reads the XML rates document named on the command line and turns each rate into an
 * InventoryRate. Each one is offered to a RateCalculator spanning the document's period, and the
 * cheapest combinations it returns are printed. Refused rates are reported without stopping the
 * run, while any exception ends it with the message on standard error and exit code 1.
 */
namespace CalculateLowestRate
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml.Serialization;
    using zenraLix;

    /// <summary>
    /// This program reads a rates document, includes each of its rates in a RateCalculator for the
    /// document's period, and prints the lowest combination of rates that covers the whole period.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Entry point of the program.
        /// </summary>
        /// <param name="args">The path of the rates document.</param>
        /// <returns>0 when the document was calculated, 1 otherwise.</returns>
        public static int Main(string[] args)
        {
            // Without a path there is nothing to read, so usage goes to standard error and the
            // exit code is 1.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: CalculateLowestRate <rates document>");
                return 1;
            }

            try
            {
                rates objRates;

                using (FileStream objStream = File.OpenRead(args[0]))
                    objRates = (rates) new XmlSerializer(typeof(rates)).Deserialize(objStream);

                RateCalculator objCalculator = new RateCalculator(objRates.FromDate, objRates.ToDate);

                foreach (rate objRate in objRates.rate)
                {
                    ArrayList arrAmounts = new ArrayList();
                    ArrayList arrElements = new ArrayList();
                    InventoryRate objInventoryRate;

                    // A rate's items mix rate parts with bare amounts; each part becomes a
                    // RateElement and every other item is collected as an amount.
                    foreach (object objItem in objRate.Items)
                    {
                        if (objItem is ratePart objPart)
                            arrElements.Add(new RateElement(objPart.amount, objPart.startingDay, objPart.days));
                        else
                            arrAmounts.Add(objItem);
                    }

                    // If a rate has any bare amounts, only they are passed on and its parts are
                    // dropped; ToArray(typeof(double)) needs every collected item to be a double.
                    if (arrAmounts.Count > 0)
                        objInventoryRate = new InventoryRate(objRate.FromDate, objRate.ToDate, objRate.RateId, (double[]) arrAmounts.ToArray(typeof(double)));
                    else
                        objInventoryRate = new InventoryRate(objRate.FromDate, objRate.ToDate, objRate.RateId, (RateElement[]) arrElements.ToArray(typeof(RateElement)));

                    if (!objCalculator.IncludeRate(objInventoryRate))
                        Console.WriteLine("Rate " + objRate.RateId + " was not included.");
                }

                CombinedRate[] objLowest = objCalculator.LowestRates();

                // A null result and an empty one both mean no combination covers the period.
                if (objLowest == null || objLowest.Length == 0)
                    Console.WriteLine("No combination of rates covers the whole period " + objCalculator.RatePeriod + ".");
                else
                    foreach (CombinedRate objCombinedRate in objLowest)
                        Console.WriteLine(objCombinedRate.ToString());
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            return 0;
        }
    }
}
