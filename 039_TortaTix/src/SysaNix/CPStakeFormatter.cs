/*
 * Converts between a station value and its text name in four notations. ToString splits the value
 * into whole intervals plus a remainder through ParseProgressive and formats them joined by '+'.
 * Parse does the reverse: ParseName splits the text at a single '+', and the parts are recombined
 * with the interval that matches the notation. Neither method lets an exception escape: ToString
 * then yields an empty string and Parse yields positive infinity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SysaNix
{
    public class CPStakeFormatter
    {
        /// <summary>
        /// Metodo que a partir de la progresiva y la notación calcula el nombre del replanteo
        /// </summary>
        /// <param name="progressive">Valor de la progresiva</param>
        /// <param name="notation">Notacion del replanteo</param>
        /// <param name="interval">Intervalo kilometríco</param>
        /// <returns>Devuelve el nombre del replanteo</returns>
        public static string ToString(double progressive, StakingNotation notation, double interval)
        {
            // Stays empty when the notation matches no case or ParseProgressive throws, because
            // every catch block below swallows the exception.
            string name = "";

            switch (notation)
            {
                case StakingNotation.Stake:
                    try
                    {
                        double metricStakes, progresiveRest;
                        // The user-supplied interval sets the stake size here, while Km1 and Km2
                        // use fixed intervals of 1000 and 100.
                        ParseProgressive(progressive, interval, out metricStakes, out progresiveRest);
                        // A zero remainder prints only the stake count, so 2000 with interval 1000
                        // gives "2" rather than "2+0.000".
                        if (progresiveRest > 0)
                            name = string.Format("{0:0}+{1:0.000}", metricStakes, progresiveRest);
                        else
                            name = string.Format("{0:0}", metricStakes);
                    }
                    catch (Exception)
                    { }
                    break;
                case StakingNotation.Km1:
                    try
                    {
                        double metricStakeOne, progresiveRest;
                        ParseProgressive(progressive, 1000d, out metricStakeOne, out progresiveRest);
                        if (progresiveRest > 0)
                            name = string.Format("{0:0}+{1:0.000}", metricStakeOne, progresiveRest);
                        else
                            name = string.Format("{0:0}", metricStakeOne);
                    }
                    catch (Exception)
                    { }
                    break;
                case StakingNotation.Km2:
                    try
                    {
                        double metricStakeTen, progresiveRest;
                        // Progressive 250 gives Floor(2.5) = 2 and a remainder of 50, printed as
                        // "2.0+50.000" because this case formats the stake with one decimal.
                        ParseProgressive(progressive, 100d, out metricStakeTen, out progresiveRest);
                        if (progresiveRest > 0)
                            name = string.Format("{0:0.0}+{1:0.000}", metricStakeTen, progresiveRest);
                        else
                            name = string.Format("{0:0.0}", metricStakeTen);
                    }                    
                    catch (Exception)
                    { }
                    break;
                case StakingNotation.Km3:
                    // Km3 formats the raw value to three decimals with no split, so the interval
                    // is ignored.
                    name = string.Format("{0:0.000}", progressive);
                    break;
            }
            return name;
        }

        private static void ParseProgressive(double progressive, double interval, 
            out double stake, out double rest)
        {
            // A zero, negative or infinite interval would make the division meaningless, so it
            // throws and the caller's catch leaves the name empty.
            if (interval <= 0 || interval == double.PositiveInfinity)
                throw new Exception("Interval must be greater than zero");
            // Math.Floor keeps the remainder non-negative for negative values: -250 with interval
            // 1000 gives stake -1 and remainder 750.
            stake = CPMath.Fix(Math.Floor(progressive / interval), 3);            
            rest = CPMath.Fix(progressive - stake * interval, 3);
            // A remainder equal to a full interval is carried into the stake, so the name never
            // shows a remainder such as 1000.000 for interval 1000.
            if (rest == interval)
            {
                stake += 1;
                rest = 0;
            }
        }

        /// <summary>
        /// Metodo estático que obtiene la progresiva correspondiente a la cadena pasada como parametro
        /// </summary>
        /// <param name="name"></param>
        /// <param name="notation"></param>
        /// <param name="interval"></param>
        /// <returns>Retorna infinito si hay un error de formato.</returns>
        public static double Parse(string name, StakingNotation notation, double interval)
        {
            // Positive infinity is the error result, returned unchanged when ParseName throws on
            // text it cannot split or convert.
            double progressive = double.PositiveInfinity;
            try
            {
                double stake, rest;
                ParseName(name, notation, interval, out stake, out rest);
                switch (notation)
                {
                    case StakingNotation.Stake:
                        // For "12+345.6" with interval 1000, stake 12 and rest 345.6 give 12345.6.
                        progressive = stake * interval + rest;
                        break;
                    case StakingNotation.Km1:
                        progressive = stake * 1000 + rest;
                        break;
                    case StakingNotation.Km2:
                        progressive = stake * 100 + rest;
                        break;
                    case StakingNotation.Km3:
                        // Km3 names carry no '+', so the whole value was read into stake and rest
                        // stays 0.
                        progressive = stake;
                        break;
                }
            }
            catch (Exception)
            { }
            return progressive;
        }

        /// <summary>
        /// metodo que ante una notacion de replanteo y un nombre, obtiene los valores de replanteo enteros y decimales
        /// </summary>
        /// <param name="name">Nombre del replante</param>
        /// <param name="notation">Notacion del replanteo</param>
        /// <param name="interval">Intervalo de la notación kilometricalim</param>
        /// <param name="stake">Valor del estacan</param>
        /// <param name="rest">Valor de la posición en el estacón</param>
        private static void ParseName(string name, StakingNotation notation, double interval,
            out double stake, out double rest)
        {
            stake = 0;
            rest = 0;
            System.Globalization.CultureInfo info = System.Threading.Thread.CurrentThread.CurrentCulture;
            string decimalSeparator = info.NumberFormat.CurrencyDecimalSeparator;
            if (name.Contains(","))
                name = name.Replace(",", decimalSeparator);
            else if (name.Contains("."))
                name = name.Replace(".", decimalSeparator);
            // IndexOf and LastIndexOf agree for zero or one '+', so only names with two or more
            // are rejected.
            if (name.IndexOf('+') != name.LastIndexOf('+'))
                throw new Exception("Invalid stake name");
            int lastPos = name.IndexOf('+');
            if (lastPos == -1)
            {
                // With no '+', the whole name is the stake and rest keeps its initial 0.
                stake = Convert.ToDouble(name);
                return;
            }
            stake = Convert.ToDouble(name.Substring(0, lastPos));
            rest = Convert.ToDouble(name.Remove(0, lastPos + 1));
        }
    }
}
