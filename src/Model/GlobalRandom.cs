/*
 * One shared Random instance, so all model draws come from one sequence.
 */
using System;

namespace Road3App.Model
{
    public class GlobalRandom
    {
        public static Random Random = new Random();
    }
}
