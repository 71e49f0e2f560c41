using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Test.DataDriven.Database;
using Microsoft.Test.DataDriven.ExternalData;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.ResultsManagement;
using Microsoft.Test.MaDLybZ;
using Microsoft.Test.Validation;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestResult = Microsoft.VisualStudio.TestTools.Common.TestResult;

namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// A base class for data-driven unit tests.  This class should be inherited by the
    /// data-driven unit test and contains the core utilities, logic and support to provide
    /// extended data-driven unit testing support.  A data-driven unit test provides the ability
    /// to execute a test multiple times within the test with various parameters (for example,
    /// a test testing addition of integers probably wants to test multiple inputs combinations
    /// rather than just a single set of inputs and the data-driven test support can test every
    /// possible combination of two integers to ensure the addition operator works as intended.)
    /// </summary>
    public class DataDrivenTest : ProcessorEventSink
    {
        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 1 parameter.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1>(
            TParameter1 first);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 10 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 11 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 12 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 13 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 14 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter14">The expected type of the fourteenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <param name="fourteenth">The fourteenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 15 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter14">The expected type of the fourteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter15">The expected type of the fifteenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <param name="fourteenth">The fourteenth parameter to be constrained.</param>
        /// <param name="fifteenth">The fifteenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 16 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter14">The expected type of the fourteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter15">The expected type of the fifteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter16">The expected type of the sixteenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <param name="fourteenth">The fourteenth parameter to be constrained.</param>
        /// <param name="fifteenth">The fifteenth parameter to be constrained.</param>
        /// <param name="sixteenth">The sixteenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 17 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter14">The expected type of the fourteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter15">The expected type of the fifteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter16">The expected type of the sixteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter17">The expected type of the seventeenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <param name="fourteenth">The fourteenth parameter to be constrained.</param>
        /// <param name="fifteenth">The fifteenth parameter to be constrained.</param>
        /// <param name="sixteenth">The sixteenth parameter to be constrained.</param>
        /// <param name="seventeenth">The seventeenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 18 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter14">The expected type of the fourteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter15">The expected type of the fifteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter16">The expected type of the sixteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter17">The expected type of the seventeenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter18">The expected type of the eighteenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <param name="fourteenth">The fourteenth parameter to be constrained.</param>
        /// <param name="fifteenth">The fifteenth parameter to be constrained.</param>
        /// <param name="sixteenth">The sixteenth parameter to be constrained.</param>
        /// <param name="seventeenth">The seventeenth parameter to be constrained.</param>
        /// <param name="eighteenth">The eighteenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth,
                TParameter18 eighteenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 19 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter14">The expected type of the fourteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter15">The expected type of the fifteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter16">The expected type of the sixteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter17">The expected type of the seventeenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter18">The expected type of the eighteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter19">The expected type of the nineteenth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <param name="fourteenth">The fourteenth parameter to be constrained.</param>
        /// <param name="fifteenth">The fifteenth parameter to be constrained.</param>
        /// <param name="sixteenth">The sixteenth parameter to be constrained.</param>
        /// <param name="seventeenth">The seventeenth parameter to be constrained.</param>
        /// <param name="eighteenth">The eighteenth parameter to be constrained.</param>
        /// <param name="nineteenth">The nineteenth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth,
                TParameter18 eighteenth,
                TParameter19 nineteenth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 2 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2>(
            TParameter1 first,
            TParameter2 second);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 20 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <typeparam name="TParameter10">The expected type of the tenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter11">The expected type of the eleventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter12">The expected type of the twelfth parameter to be received.</typeparam>
        /// <typeparam name="TParameter13">The expected type of the thirteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter14">The expected type of the fourteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter15">The expected type of the fifteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter16">The expected type of the sixteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter17">The expected type of the seventeenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter18">The expected type of the eighteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter19">The expected type of the nineteenth parameter to be received.</typeparam>
        /// <typeparam name="TParameter20">The expected type of the twentieth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <param name="tenth">The tenth parameter to be constrained.</param>
        /// <param name="eleventh">The eleventh parameter to be constrained.</param>
        /// <param name="twelfth">The twelfth parameter to be constrained.</param>
        /// <param name="thirteenth">The thirteenth parameter to be constrained.</param>
        /// <param name="fourteenth">The fourteenth parameter to be constrained.</param>
        /// <param name="fifteenth">The fifteenth parameter to be constrained.</param>
        /// <param name="sixteenth">The sixteenth parameter to be constrained.</param>
        /// <param name="seventeenth">The seventeenth parameter to be constrained.</param>
        /// <param name="eighteenth">The eighteenth parameter to be constrained.</param>
        /// <param name="nineteenth">The nineteenth parameter to be constrained.</param>
        /// <param name="twentieth">The twentieth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19, TParameter20>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth,
                TParameter18 eighteenth,
                TParameter19 nineteenth,
                TParameter20 twentieth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 3 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3>(
            TParameter1 first,
            TParameter2 second,
            TParameter3 third);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 4 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4>(
            TParameter1 first,
            TParameter2 second,
            TParameter3 third,
            TParameter4 fourth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 5 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5>(
            TParameter1 first,
            TParameter2 second,
            TParameter3 third,
            TParameter4 fourth,
            TParameter5 fifth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 6 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 7 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 8 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth);

        /// <summary>
        /// The delegate which describes methods that can be used with constraints that take 9 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The expected type of the first parameter to be received.</typeparam>
        /// <typeparam name="TParameter2">The expected type of the second parameter to be received.</typeparam>
        /// <typeparam name="TParameter3">The expected type of the third parameter to be received.</typeparam>
        /// <typeparam name="TParameter4">The expected type of the fourth parameter to be received.</typeparam>
        /// <typeparam name="TParameter5">The expected type of the fifth parameter to be received.</typeparam>
        /// <typeparam name="TParameter6">The expected type of the sixth parameter to be received.</typeparam>
        /// <typeparam name="TParameter7">The expected type of the seventh parameter to be received.</typeparam>
        /// <typeparam name="TParameter8">The expected type of the eighth parameter to be received.</typeparam>
        /// <typeparam name="TParameter9">The expected type of the ninth parameter to be received.</typeparam>
        /// <param name="first">The first parameter to be constrained.</param>
        /// <param name="second">The second parameter to be constrained.</param>
        /// <param name="third">The third parameter to be constrained.</param>
        /// <param name="fourth">The fourth parameter to be constrained.</param>
        /// <param name="fifth">The fifth parameter to be constrained.</param>
        /// <param name="sixth">The sixth parameter to be constrained.</param>
        /// <param name="seventh">The seventh parameter to be constrained.</param>
        /// <param name="eighth">The eighth parameter to be constrained.</param>
        /// <param name="ninth">The ninth parameter to be constrained.</param>
        /// <returns>If <b>true</b>, the constraint passes and the combination is run, if <b>false</b>,
        /// the constraint does not pass and the combination will not be run.</returns>
        protected delegate bool Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth);

        /// <summary>
        /// A delegate description of methods that accept 1 parameter.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        protected delegate void MoreAction<TParameter1>(
            TParameter1 first);

        /// <summary>
        /// A delegate description of methods that accept 10 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth);

        /// <summary>
        /// A delegate description of methods that accept 11 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh);

        /// <summary>
        /// A delegate description of methods that accept 12 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth);

        /// <summary>
        /// A delegate description of methods that accept 13 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth);

        /// <summary>
        /// A delegate description of methods that accept 14 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter14">The type of the fourteenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        /// <param name="fourteenth">The fourteenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth);

        /// <summary>
        /// A delegate description of methods that accept 15 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter14">The type of the fourteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter15">The type of the fifteenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        /// <param name="fourteenth">The fourteenth parameter to be received.</param>
        /// <param name="fifteenth">The fifteenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth);

        /// <summary>
        /// A delegate description of methods that accept 16 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter14">The type of the fourteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter15">The type of the fifteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter16">The type of the sixteenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        /// <param name="fourteenth">The fourteenth parameter to be received.</param>
        /// <param name="fifteenth">The fifteenth parameter to be received.</param>
        /// <param name="sixteenth">The sixteenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth);

        /// <summary>
        /// A delegate description of methods that accept 17 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter14">The type of the fourteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter15">The type of the fifteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter16">The type of the sixteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter17">The type of the seventeenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        /// <param name="fourteenth">The fourteenth parameter to be received.</param>
        /// <param name="fifteenth">The fifteenth parameter to be received.</param>
        /// <param name="sixteenth">The sixteenth parameter to be received.</param>
        /// <param name="seventeenth">The seventeenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth);

        /// <summary>
        /// A delegate description of methods that accept 18 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter14">The type of the fourteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter15">The type of the fifteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter16">The type of the sixteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter17">The type of the seventeenth argument to be received.</typeparam>
        /// <typeparam name="TParameter18">The type of the eighteenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        /// <param name="fourteenth">The fourteenth parameter to be received.</param>
        /// <param name="fifteenth">The fifteenth parameter to be received.</param>
        /// <param name="sixteenth">The sixteenth parameter to be received.</param>
        /// <param name="seventeenth">The seventeenth parameter to be received.</param>
        /// <param name="eighteenth">The eighteenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth,
                TParameter18 eighteenth);

        /// <summary>
        /// A delegate description of methods that accept 19 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter14">The type of the fourteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter15">The type of the fifteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter16">The type of the sixteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter17">The type of the seventeenth argument to be received.</typeparam>
        /// <typeparam name="TParameter18">The type of the eighteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter19">The type of the nineteenth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        /// <param name="fourteenth">The fourteenth parameter to be received.</param>
        /// <param name="fifteenth">The fifteenth parameter to be received.</param>
        /// <param name="sixteenth">The sixteenth parameter to be received.</param>
        /// <param name="seventeenth">The seventeenth parameter to be received.</param>
        /// <param name="eighteenth">The eighteenth parameter to be received.</param>
        /// <param name="nineteenth">The nineteenth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth,
                TParameter18 eighteenth,
                TParameter19 nineteenth);

        /// <summary>
        /// A delegate description of methods that accept 2 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2>(
            TParameter1 first,
            TParameter2 second);

        /// <summary>
        /// A delegate description of methods that accept 20 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <typeparam name="TParameter10">The type of the tenth argument to be received.</typeparam>
        /// <typeparam name="TParameter11">The type of the eleventh argument to be received.</typeparam>
        /// <typeparam name="TParameter12">The type of the twelfth argument to be received.</typeparam>
        /// <typeparam name="TParameter13">The type of the thirteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter14">The type of the fourteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter15">The type of the fifteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter16">The type of the sixteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter17">The type of the seventeenth argument to be received.</typeparam>
        /// <typeparam name="TParameter18">The type of the eighteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter19">The type of the nineteenth argument to be received.</typeparam>
        /// <typeparam name="TParameter20">The type of the twentieth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        /// <param name="tenth">The tenth parameter to be received.</param>
        /// <param name="eleventh">The eleventh parameter to be received.</param>
        /// <param name="twelfth">The twelfth parameter to be received.</param>
        /// <param name="thirteenth">The thirteenth parameter to be received.</param>
        /// <param name="fourteenth">The fourteenth parameter to be received.</param>
        /// <param name="fifteenth">The fifteenth parameter to be received.</param>
        /// <param name="sixteenth">The sixteenth parameter to be received.</param>
        /// <param name="seventeenth">The seventeenth parameter to be received.</param>
        /// <param name="eighteenth">The eighteenth parameter to be received.</param>
        /// <param name="nineteenth">The nineteenth parameter to be received.</param>
        /// <param name="twentieth">The twentieth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19, TParameter20>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth,
                TParameter10 tenth,
                TParameter11 eleventh,
                TParameter12 twelfth,
                TParameter13 thirteenth,
                TParameter14 fourteenth,
                TParameter15 fifteenth,
                TParameter16 sixteenth,
                TParameter17 seventeenth,
                TParameter18 eighteenth,
                TParameter19 nineteenth,
                TParameter20 twentieth);

        /// <summary>
        /// A delegate description of methods that accept 3 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3>(
            TParameter1 first,
            TParameter2 second,
            TParameter3 third);

        /// <summary>
        /// A delegate description of methods that accept 4 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4>(
            TParameter1 first,
            TParameter2 second,
            TParameter3 third,
            TParameter4 fourth);

        /// <summary>
        /// A delegate description of methods that accept 5 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5>(
            TParameter1 first,
            TParameter2 second,
            TParameter3 third,
            TParameter4 fourth,
            TParameter5 fifth);

        /// <summary>
        /// A delegate description of methods that accept 6 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6>(
            TParameter1 first,
            TParameter2 second,
            TParameter3 third,
            TParameter4 fourth,
            TParameter5 fifth,
            TParameter6 sixth);

        /// <summary>
        /// A delegate description of methods that accept 7 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh);

        /// <summary>
        /// A delegate description of methods that accept 8 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth);

        /// <summary>
        /// A delegate description of methods that accept 9 parameters.
        /// </summary>
        /// <typeparam name="TParameter1">The type of the first argument to be received.</typeparam>
        /// <typeparam name="TParameter2">The type of the second argument to be received.</typeparam>
        /// <typeparam name="TParameter3">The type of the third argument to be received.</typeparam>
        /// <typeparam name="TParameter4">The type of the fourth argument to be received.</typeparam>
        /// <typeparam name="TParameter5">The type of the fifth argument to be received.</typeparam>
        /// <typeparam name="TParameter6">The type of the sixth argument to be received.</typeparam>
        /// <typeparam name="TParameter7">The type of the seventh argument to be received.</typeparam>
        /// <typeparam name="TParameter8">The type of the eighth argument to be received.</typeparam>
        /// <typeparam name="TParameter9">The type of the ninth argument to be received.</typeparam>
        /// <param name="first">The first parameter to be received.</param>
        /// <param name="second">The second parameter to be received.</param>
        /// <param name="third">The third parameter to be received.</param>
        /// <param name="fourth">The fourth parameter to be received.</param>
        /// <param name="fifth">The fifth parameter to be received.</param>
        /// <param name="sixth">The sixth parameter to be received.</param>
        /// <param name="seventh">The seventh parameter to be received.</param>
        /// <param name="eighth">The eighth parameter to be received.</param>
        /// <param name="ninth">The ninth parameter to be received.</param>
        protected delegate void MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5,
            TParameter6, TParameter7, TParameter8, TParameter9>(
                TParameter1 first,
                TParameter2 second,
                TParameter3 third,
                TParameter4 fourth,
                TParameter5 fifth,
                TParameter6 sixth,
                TParameter7 seventh,
                TParameter8 eighth,
                TParameter9 ninth);

        /// <summary>
        /// This class is itself a ProcessorEventSink and is passed to every ProcessorEngine as the
        /// sink. The On* overrides below therefore run for each variant of every Invoke call.
        /// </summary>
        private Microsoft.Test.MaDLybZ.Seed masterSeed;
        /// <summary>
        /// This field holds the seed of the most recent combinatorial expansion. It has no meaning
        /// until OnExpandingCombinatorials has run once.
        /// </summary>
        private int reproSeed;
        /// <summary>
        /// This is the outermost validation context for the test. It is set in
        /// DataDrivenTestInitialize and popped and validated in DataDrivenTestCleanup.
        /// </summary>
        private ValidationContext context;

        /// <summary>
        /// Occurs when an exception occurs while invoking the test.
        /// </summary>
        public event EventHandler<InvocationExceptionEventArgs> InvocationExceptionOccurred;

        /// <summary>
        /// Occurs when a test variant (a unique combination of input parameters) has 
        /// been invoked and returns.
        /// </summary>
        public event EventHandler<InvocationEventArgs> Invoked;

        /// <summary>
        /// Occurs when a test variant (a unique combination of input parameters) is
        /// about to be invoked.
        /// </summary>
        public event EventHandler<InvocationEventArgs> Invoking;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDrivenTest"/> class with a seed
        /// withdrawn from the global seed generator.
        /// </summary>
        protected DataDrivenTest()
            : this(new Microsoft.Test.MaDLybZ.Seed(Microsoft.Test.MaDLybZ.Seed.GlobalSeed.Next())) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDrivenTest"/> class.
        /// </summary>
        /// <param name="seed">The seed to use for initializing the random number
        /// generator.</param>
        protected DataDrivenTest(Microsoft.Test.MaDLybZ.Seed seed)
        {
            // A null seed is rejected here, before anything is derived from it, because every seed
            // used later (Seed, and the per-variant resets in OnInvokingVariant) comes from this
            // one object.
            if (seed == null)
            {
                throw new ArgumentNullException("seed");
            }

            // The seed passed in is kept as given. Every ProcessorEngine receives it together with
            // Seed, so a run built from the same seed value can be reproduced.
            this.masterSeed = seed;
            // Seed is spawned from masterSeed rather than being the same object. OnInvokingVariant
            // resets Seed for each variant, and that reset must leave masterSeed as it was.
            this.Seed = masterSeed.Spawn();
            // The default combinatorial order is 2 (pairwise). Derived classes raise or lower it
            // through the protected setter before calling Invoke; each engine reads Order when it
            // is built.
            this.Order = 2;

            //The data driven engine defaults those coming from 
            //Validation to not throw on a validation failure because it 
            //is up to the DataDrivenTest to turn those into an appropriate 
            //exceptions that can be fed to the framework and appropriately 
            //presented to the user.
            this.ValidationOptions = new Microsoft.Test.Validation.ValidationOptions();
            // These three values are the instance defaults only. ProduceFrameworkValidationOptions
            // overwrites all three on its copy, so changing them here or through ValidationOptions
            // has no effect on the validation this class runs. Only the other options carry
            // through.
            this.ValidationOptions.ThrowIfNoResults = true;
            // No throw on a failure at this level. The class turns validation failures into test
            // outcomes itself, either in OnInvokedVariant or in DataDrivenTestCleanup.
            this.ValidationOptions.ThrowOnFailure = false;
            // Exceptions raised while validating count as failures rather than escaping as
            // unrelated errors.
            this.ValidationOptions.TreatExceptionsAsFailures = true;
        }

        /// <summary>
        /// Gets the master seed being used for this instance of the test.
        /// </summary>
        /// <value>Returns the <see cref="Seed"/> currently being utilized for
        /// generating random numbers during test execution.</value>
        public Microsoft.Test.MaDLybZ.Seed Seed { get; protected set; }

        /// <summary>
        /// Gets the order of the n-wise combinatorials to be run for this particular data driven test.
        /// </summary>
        /// <value>Returns the order of the combinatorials produced for the current test.</value>
        public int Order { get; protected set; }

        /// <summary>
        /// Gets the result context currently associated with the test. 
        /// </summary>
        /// <value>Returns the test result being utilized for the data-driven test.</value>
        protected TestResult CurrentResult
        {
            // This is read again on every access from TestResultContext.CurrentContext, so its
            // value follows PushSubResult and PopSubResult. Code that must keep one result across
            // a push, pop or FinishTestResultContext has to copy it into a local first, as
            // DataDrivenTestCleanup does.
            get { return TestResultContext.CurrentContext.CurrentResult; }
        }

        /// <summary>
        /// Gets the <see cref="ValidationOptions"/> which control how validation for this driven test occurs. 
        /// </summary>
        /// <value>Returns the options being used to drive Validation for the context of the data driven test.</value>
        protected ValidationOptions ValidationOptions { get; private set; }

        /// <summary>
        /// Initializes the test on a per-test basis.
        /// </summary>
        [TestInitialize]
        public void DataDrivenTestInitialize()
        {
            // This must run before the next line. ReflectResult initializes TestResultContext, and
            // CurrentResult.TestName reads from that context.
            ReflectResult();

            // This pushes the outermost validation context for the whole test.
            // DataDrivenTestCleanup pops back to it, so each variant's context pushed in
            // OnInvokingVariant nests inside it.
            ValidationEngine.Instance.PushContext("Run test " + CurrentResult.TestName);
            // The context is stored so that cleanup can pop and validate exactly this one, even if
            // variant contexts above it were left on the stack.
            this.context = ValidationEngine.Instance.CurrentContext;
        }
                
        /// <summary>
        /// Cleans up the test on a per-test basis.
        /// </summary>
        [TestCleanup]
        public void DataDrivenTestCleanup()
        {
            // The result is captured before the context is finished on the next line. After that,
            // CurrentResult would no longer be read from the same context.
            TestResult result = CurrentResult;
            // This finishes the result context. Every inner result is read from the local copy
            // below, whatever its outcome.
            TestResultContext.FinishTestResultContext();

            //Take note of the results of each variant
            var inconclusiveTests = result.GetInnerResults();

            // Asserts inside a [TestCleanup] method throw, so MSTest reports the test as failed
            // when the engine or its context is gone.
            ValidationEngine engine = ValidationEngine.Instance;
            Assert.IsNotNull(engine, "The validation engine is shut down unexpectedly.");

            // The context stored in initialize is validated below. A null current context means
            // something outside this class popped the stack.
            ValidationContext currentContext = engine.CurrentContext;
            // The message names the two ways the stack is usually emptied, so the user can find
            // the cause.
            Assert.IsNotNull(currentContext, "The current validation context evaluates to null.  " +
                "This can be caused by the user either directly interacting with the validation engine " +
                "via ValidationEngine.CurrentContext.Pop() or by calling DataDrivenTestCleanup() from user code.");

            //This should run the current context, which should be the description of the 
            //entire test (for example, "[some test]"
            try
            {
                // The options come from ProduceFrameworkValidationOptions, which sets
                // ThrowOnFailure. A validation failure of the whole test therefore arrives as a
                // ValidationException here, not as a return value.
                engine.PopAndValidatePastContext(context, this.ProduceFrameworkValidationOptions());
            }
            catch (ValidationException exception)
            {
                // Assert.Fail throws AssertFailedException. A test-level validation failure
                // therefore ends cleanup here, and the per-variant summary below is never built
                // for it.
                Assert.Fail(string.Format(
                    CultureInfo.InvariantCulture,
                    ErrorMessages.ValidationFailed,
                    "test case",
                    exception.Message,
                    exception.StackTrace));
            }

            // A null set of inner results means no variant was recorded. The outcome is then left
            // as it was.
            if (inconclusiveTests != null)
            {
                // This runs only after test-level validation succeeded. It may itself end with
                // Assert.Fail or Assert.Inconclusive.
                ProcessVariantResults(inconclusiveTests, result);
            }
        }

        /// <summary>
        /// Processes the test results of each variant, using the results to describe how the 
        /// overall test proceeded.
        /// </summary>
        /// <param name="innerResults">The inner results that describe the individual variants.</param>
        /// <param name="finalResult">The final result reflected back to the framework.</param>
        private static void ProcessVariantResults(IEnumerable<TestResult> innerResults, TestResult finalResult)
        {
            //Write the variant outcomes to the standard output for the developer's benefit
            Dictionary<TestOutcome, List<TestResult>> resultsByOutcome = new Dictionary<TestOutcome, List<TestResult>>();
            // Results are grouped by outcome in one pass. The returned total counts every inner
            // result, including ones still Pending.
            int total = GetResultsByOutcome(innerResults, resultsByOutcome);

            // Passed variants are taken out without a message builder, so they are counted but
            // never listed in the failure text.
            var passed = RemoveVariantsByOutcome(resultsByOutcome, TestOutcome.Passed);
            // numPassed holds total minus the Passed count, which is the number of variants that
            // did not pass. For example, 10 variants with 7 passed give numPassed = 3.
            int numPassed = total - (passed != null ? passed.Count : 0);

            //If all variants passed, the test passed, otherwise, build an appropriate error
            //message.
            if (numPassed <= 0)
            {
                // Zero means every variant passed, or there were no variants at all. Either way
                // finalResult is left untouched and no assertion is raised.
                return;
            }

            // The Passed entry has already been removed above, so at this point the key is
            // absent and this call changes nothing.
            resultsByOutcome.Remove(TestOutcome.Passed);
            // The message body is built in a fixed order: failures first, then inconclusive
            // results, then any other outcomes.
            StringBuilder variantOutcome = new StringBuilder();

            //First remove the failures.  These will ultimately determine whether or not the test
            //passed (and it is impossible for it to have been inconclusive if there were any failures)
            var failures = RemoveVariantsByOutcome(resultsByOutcome, TestOutcome.Failed, total, variantOutcome);
            // Inconclusive variants are listed after the failures. They decide the overall outcome
            // only when there were no failures.
            var inconclusive = RemoveVariantsByOutcome(resultsByOutcome, TestOutcome.Inconclusive, total, variantOutcome);

            //Build the string by processing everything remaining
            foreach (KeyValuePair<TestOutcome, List<TestResult>> resultsPair in resultsByOutcome)
            {
                // Whatever remains here (for example Error, Timeout, Aborted or Pending) is
                // appended in Dictionary enumeration order, which this code does not fix.
                BuildVariantOutcomeString(resultsPair.Value, resultsPair.Key, variantOutcome, total);
            }

            // total is at least 1 here, because numPassed is positive, so the division is defined.
            // With 10 variants and numPassed = 3 the rate is 7 / 10 = 0.7.
            float rate = (float)(total - numPassed) / total;

            // Any failed variant makes the whole test fail, whatever the other outcomes were.
            if (failures != null)
            {
                // Assert.Fail throws, so once this runs nothing below it executes. The format
                // arguments are numPassed, total, rate and the per-outcome text, in that order.
                Assert.Fail(
                    ErrorMessages.NotAllVariantsPassed,
                    numPassed,
                    total,
                    rate,
                    variantOutcome);
            }

            //Otherwise, there were no failures, so at least mark it as inconclusive
            if (inconclusive != null)
            {
                // Assert.Inconclusive also throws. Code below this point therefore runs only when
                // no variant failed or was inconclusive, yet at least one did not pass.
                Assert.Inconclusive(
                    ErrorMessages.NotAllVariantsPassed,
                    numPassed,
                    total, 
                    rate,
                    variantOutcome);
            }

            //Neither failures nor inconclusive variants, yet not every variant passed.  This marks
            //the result as an error and reports the same message as a failure.
            finalResult.Outcome = TestOutcome.Error;
            // This is reached only when every non-passing variant had some other outcome, such as
            // Error, Timeout or Pending. Before this line the result was set to Error, and
            // Assert.Fail raises the same message used for failures.
            Assert.Fail(
                ErrorMessages.NotAllVariantsPassed,
                numPassed,
                total,
                rate,
                variantOutcome);
        }

        /// <summary>
        /// Removes variants by test outcome.
        /// </summary>
        /// <param name="resultsByOutcome">The result set.</param>
        /// <param name="toRemove">The outcome to remove.</param>
        /// <param name="total">The total number of variants.</param>
        /// <param name="variantOutcome">The variant outcome.</param>
        /// <returns>A list of the results that were removed.</returns>
        private static List<TestResult> RemoveVariantsByOutcome(
            Dictionary<TestOutcome, List<TestResult>> resultsByOutcome,
            TestOutcome toRemove,
            int total = 0,
            StringBuilder variantOutcome = null)
        {
            // This stays null when the outcome never occurred. Callers test the returned list for
            // null to learn whether the outcome was present.
            List<TestResult> results;

            // The entry is removed so that the catch-all loop in ProcessVariantResults does not
            // list the same outcome a second time.
            if (resultsByOutcome.TryGetValue(toRemove, out results))
            {
                resultsByOutcome.Remove(toRemove);
            }

            // total is read only when a builder is supplied. The default of 0 is never used as a
            // divisor.
            if (variantOutcome != null)
            {
                // A null list appends nothing, so an absent outcome leaves no line in the message.
                BuildVariantOutcomeString(results, toRemove, variantOutcome, total);
            }
            
            // This returns the removed list, or null when the outcome was absent.
            return results;
        }

        /// <summary>
        /// Gets the results by outcome.
        /// </summary>
        /// <param name="innerResults">The result set to find.</param>
        /// <param name="resultsByOutcome">Where to put the results.</param>
        /// <returns>The total number of results in the result set.</returns>
        private static int GetResultsByOutcome(IEnumerable<TestResult> innerResults, Dictionary<TestOutcome, List<TestResult>> resultsByOutcome)
        {
            // total counts every result enumerated. It is what the caller later uses as the
            // denominator.
            int total = 0;
            List<TestResult> resultList;

            // An empty sequence leaves the dictionary empty and returns 0. ProcessVariantResults
            // then returns without asserting anything.
            foreach (TestResult result in innerResults)
            {
                // The count is incremented before grouping, so each result counts once whatever
                // its outcome.
                ++total;

                //Summarize the outcome of each method
                if (resultsByOutcome.TryGetValue(result.Outcome, out resultList))
                {
                    // A later result with an outcome already seen joins that outcome's list,
                    // keeping the order in which results were enumerated.
                    resultList.Add(result);
                }
                else
                {
                    // The first result of an outcome creates that outcome's list.
                    resultList = new List<TestResult> { result };
                    // Add cannot hit a duplicate key here, because TryGetValue has just shown that
                    // the key is absent.
                    resultsByOutcome.Add(result.Outcome, resultList);
                }
            }

            // This equals the sum of the sizes of all lists in resultsByOutcome.
            return total;
        }

        /// <summary>
        /// Builds the variant outcome string.
        /// </summary>
        /// <param name="results">The results of a given test outcome.</param>
        /// <param name="outcome">The outcome to append.</param>
        /// <param name="variantOutcome">The variant outcome.</param>
        /// <param name="total">The total number of results.</param>
        private static void BuildVariantOutcomeString(
            List<TestResult> results,
            TestOutcome outcome,
            StringBuilder variantOutcome,
            int total)
        {
            // A null list is allowed; it stands for an outcome that never occurred and writes
            // nothing.
            if (results != null)
            {
                // Every block starts with a line break, so the finished message opens on a new
                // line after the summary text.
                variantOutcome.AppendLine();
                // The header shows the count and its share of all variants. P1 shows the fraction
                // as a percentage with one decimal, so 3 of 8 prints as 3/8 (37.5 %).
                variantOutcome.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "{0}:  {1}/{2} ({3:P1})",
                    outcome,
                    results.Count,
                    total,
                    (float)results.Count / total);
                
                // Each variant of this outcome gets its own indented line below the header.
                foreach (TestResult result in results)
                {
                    variantOutcome.AppendLine();

                    // The data row was set in OnInvokingVariant from the formatted argument list.
                    string dataRow = result.GetDataRow();

                    // Without a data row, the variant's test name is used instead, so every line
                    // still identifies a variant.
                    if (string.IsNullOrEmpty(dataRow))
                    {
                        dataRow = result.TestName;
                    }

                    // This line shows the variant, its outcome and its error message. A passing
                    // variant never reaches this method, so ErrorMessage normally holds the
                    // failure text.
                    variantOutcome.AppendFormat(
                        "\tVariant \"{0}\" resulted in {1} with \"{2}\"", 
                        dataRow, 
                        outcome, 
                        result.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Produces a <see cref="ValidationOptions"/> that are adequate for Validation but meet the needs
        /// of the request as made by the <see cref="DataDrivenTest"/>, rather than being cofigured based
        /// off of command-line configuration and defaults.
        /// </summary>
        /// <returns>Returns a <see cref="ValidationOptions"/> that are appropriate to deal with any
        /// problems encountered by the <see cref="DataDrivenTest"/>.</returns>
        private ValidationOptions ProduceFrameworkValidationOptions()
        {
            // The instance options are copied so that the overrides below never change
            // this.ValidationOptions. This method runs once per variant and again at cleanup.
            ValidationOptions answer = this.ValidationOptions.Copy();

            //Tell Validation to throw exceptions, as the DataDrivenTest does not currently
            //deal with non-exceptional failures.
            answer.ThrowOnFailure = true;

            //It is possible that a developer creates a rule without a validator (done properly, if you
            //really want the rule and there are no validators you should get an error because there
            //are _no_ validators) but if you really mean to create such an absurd rule then it doesn't 
            //seem appropriate to punish one since there really just aren't any validators hooked up.
            answer.ThrowIfNoResults = false;

            //Finally, failures arising from exceptions would generally be treated as failures,
            //but there's no need to complain.
            answer.TreatExceptionsAsFailures = true;

            // The returned options always throw on failure, never throw when there are no results,
            // and treat exceptions as failures, whatever the instance options say.
            return answer;
        }

        /// <summary>
        /// Creates a data driven set with based on the provided parameters in their order.
        /// </summary>
        /// <typeparam name="T">The type of parameter in the set.</typeparam>
        /// <param name="values">The parameters to be run.</param>
        /// <returns>
        /// Returns a new instance implementing the interface with 
        /// the specific values.
        /// </returns>
        public static ParameterData<T> CreateData<T>(params T[] values)
        {
            // The values keep the order given, and that order is the order the combinatorial
            // engine sees.
            return ParameterData.CreateData<T>(values);
        }

        /// <summary>
        /// Creates the parameter data based on the actual enumeration values contained
        /// within the provided enumeration type.
        /// </summary>
        /// <typeparam name="T">The enumeration type for which to generate the data.</typeparam>
        /// <returns>A set of all of the values contained within the enumeration as a ParameterData.</returns>
        public static ParameterData<T> CreateDataFromEnum<T>()
        {
            // This check comes before Enum.GetValues, which would otherwise throw its own
            // ArgumentException for a non-enum T.
            if (!typeof(T).IsEnum)
            {
                throw new NotSupportedException(string.Format(
                    CultureInfo.InvariantCulture,
                    ErrorMessages.AttemptingToEnumerateNonEnumType,
                    typeof(T).Name));
            }

            // Enum.GetValues returns the members sorted by their unsigned magnitude, not in
            // declaration order, and that sorted order becomes the value order here.
            T[] values = Enum.GetValues(typeof(T)).OfType<T>().ToArray();

            // This uses the same path as explicitly listed values, so an enum parameter behaves
            // like any other value list.
            return CreateData<T>(values);
        }

        /// <summary>
        /// Creates the parameter data based on the actual enumeration values contained
        /// within the provided enumeration type.
        /// </summary>
        /// <typeparam name="T">The enumeration type for which to generate the data.</typeparam>
        /// <param name="expandBitwise">If <b>true</b> and the <paramref name="T"/> is a <see cref="FlagsAttribute"/>
        /// decorated <see cref="Enum"/>-derived type, then each option in the enumeration will also be possibly 
        /// independently expanded according to the combinatorial order.</param>
        /// <returns>A set of all of the values contained within the enumeration as a ParameterData.</returns>
        public static ParameterData<T> CreateDataFromEnum<T>(bool expandBitwise)
        {
            // With expandBitwise false, or with no FlagsAttribute on T, the plain path is taken.
            // That path still throws NotSupportedException for a non-enum T.
            ParameterData<T> answer;

            //Simple enums are easy, this is mostly just to leave the hook open for validating or constraining
            //based on the enum's _value_ I guess.
            if (!expandBitwise || typeof(T).GetCustomAttributes(typeof(FlagsAttribute), false).Length == 0)
            {
                // Here each member is a single value; no bit combinations are produced.
                answer = CreateDataFromEnum<T>();
            }
            else
            {
                //Ok, this is a flags enum and we actually have a hope of expanding the bit combinations
                if (!typeof(T).IsEnum)
                {
                    // Same error as the plain path, so callers see one exception type for a
                    // non-enum T whichever overload they use.
                    throw new NotSupportedException(string.Format(
                        CultureInfo.InvariantCulture,
                        ErrorMessages.AttemptingToEnumerateNonEnumType,
                        typeof(T).Name));
                }

                //Not terribly efficient, but unless someone _can't_ express a whole set of enumerations
                //correctly with all combinations, we should be fine in general on rather small collections.
                List<T> allCombinations = new List<T>();
                // Zero has the smallest unsigned magnitude, so a zero member comes first from
                // GetValues. Members with negative values sort last.
                System.Collections.IEnumerable enumerationMembers = Enum.GetValues(typeof(T));

                // The list is filled in place. Its size grows as a power of two in the number of
                // nonzero members, so each added flag roughly doubles the variants.
                CreateDataForFlagsBasedEnum<T>(allCombinations, enumerationMembers);

                //Finally return arrays of bitwise combinations
                answer = CreateData<T>(allCombinations.ToArray());
            }

            // Both branches produce a ParameterData<T>. Callers cannot tell which path was taken.
            return answer;
        }

        /// <summary>
        /// Creates the data for flags based enum when we want to expand bitwise combinations.
        /// </summary>
        /// <typeparam name="T">The type of item in the list of all combinatoions.</typeparam>
        /// <param name="allCombinations">The list of all combinations.</param>
        /// <param name="enumerationMembers">
        /// The enumeration members that are enumerated.
        /// </param>
        private static void CreateDataForFlagsBasedEnum<T>(
            List<T> allCombinations,
            System.Collections.IEnumerable enumerationMembers)
        {
            // Both arguments are checked before the list is touched, so a null argument leaves
            // allCombinations unchanged.
            if (allCombinations == null)
            {
                throw new ArgumentNullException("allCombinations");
            }
            if (enumerationMembers == null)
            {
                throw new ArgumentNullException("enumerationMembers");
            }

            //This determines whether or not we have a situation where multiple bits have been turned off
            //for a particular enum.
            int overlappingBits = 0;
            // Each member is unboxed to int in the foreach below, and (T)(object)value boxes the
            // int back into T. Both steps need an enum whose underlying type is int; any other
            // underlying type throws InvalidCastException.
            int bitCount = 0;
            // bits has 32 slots (4 bytes times 8 bits), one for each nonzero member processed. A
            // 33rd nonzero member would index past the end and throw IndexOutOfRangeException.
            int[] bits = new int[sizeof(int) << 3];

            //Each entry of the enumeration is combined with every combination of the entries
            //that were processed before it.
            foreach (int value in enumerationMembers)
            {
                //First, keep track of this stribe specifically, as it definitely should be
                //nested in some larger combination at some later point in time.
                if (value == 0)
                {
                    //Zero is a special case, since 0 & xx always evaluates to 0, so we don't
                    //know that zero might exist in any larger value in the set...
                    allCombinations.Add((T)(object)value);
                    // Zero is added once and never stored in bits, so it takes part in no OR
                    // combination and adds no slot.
                    continue;
                }

                //This gets all the bits which have _not_ already been found
                //as a zero...this allows us to be flexible and avoid recalculating
                //previous combinations.
                int hasNoParent = value & ~overlappingBits;

                if (hasNoParent == 0)
                {
                    //This value is already contained in one of the ones
                    //we've processed so far, so there isn't any reason to go
                    //through it.
                    continue;
                }

                //OK, the value has some bits _not_ accuonted for
                //somewhere.  Turn those all on, and now we have
                //a value that has more bits _on_ than not, but these
                //bits contain all the necessary bit data.
                allCombinations.Add((T)(object)(hasNoParent));

                // For each new member, every nonempty subset of the members stored so far is OR-ed
                // onto it. Example: members 0, 1, 2 and 4 give 0; then 1; then 2 and 3; then 4, 5,
                // 6 and 7. That is all eight values from 0 to 7.
                for (int index = 1; index < (1 << bitCount); ++index)
                {
                    // The overlay is rebuilt from zero for each subset index.
                    int overlay = 0;

                    //This avoids using a slow, inefficient loop to check
                    //every bit, but it also means we only need to check those
                    //bits which are turned on in the first place.
                    for (int inner = index, overlayIndex = 0; inner > 0; 
                        ++overlayIndex, inner >>= 1)
                    {
                        // Bit k of index decides whether bits[k] belongs to this subset. The loop
                        // stops once no higher bits are set, so it runs at most bitCount times.
                        if ((inner & 1) != 0)
                        {
                            // This ORs in the member stored at position k.
                            overlay |= bits[overlayIndex];
                        }
                    }

                    // Together with the value added just before the loop, this yields 2^bitCount
                    // new entries per member. For example, the fourth nonzero member adds 1 + 7 =
                    // 8.
                    allCombinations.Add((T)(object)(hasNoParent | overlay));
                }

                //Store off this bit for later evaluations...
                bits[bitCount++] = hasNoParent;
                overlappingBits |= hasNoParent;
            }
        }

        /// <summary>
        /// Creates a data driven set with based on the provided parameters in their order.
        /// </summary>
        /// <param name="values">The combination factories to be run.</param>
        /// <returns>
        /// Returns a new instance implementing the interface with 
        /// the specific values.
        /// </returns>
        public static ParameterData<T> CreateFactoryData<T>(params MaDLybZ.FactorySet<T>[] values)
        {
            // The factory sets keep their given order, one per combinatorial position.
            return ParameterData.CreateFactoryData<T>(values);
        }

        /// <summary>
        /// Creates a factory parameter set based off the provided instance of <see cref="MaDLybZ.FactorySet{T}"/>
        /// by duplicating the instance identified the following <paramref name="count"/> times.
        /// </summary>
        /// <typeparam name="T">The type of the combinatorial data created by the factory.</typeparam>
        /// <param name="factory">The factory which should be used to create all data for a single combinatorial
        /// position.</param>
        /// <param name="count">The number of times the item should be reprocessed.</param>
        /// <returns>Returns a <see cref="ParameterData{T}"/>.</returns>
        public static ParameterData<T> CreateFactoryData<T>(MaDLybZ.FactorySet<T> factory, int count)
        {
            // Only the factory is checked. A count of zero or less returns an empty set without
            // error.
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            // This is a fresh set per call, so two calls never share state.
            ParameterData<T> set = new ParameterData<T>();

            for (int i = 0; i < count; ++i)
            {
                // The same factory instance is added count times; it is not copied.
                set.AddAsEquivalentSet(factory);
            }

            // This holds count equivalent entries, all referring to the one factory.
            return set;
        }

        /// <summary>
        /// Creates parameter data whose values are read from the results of a SQL query.
        /// </summary>
        /// <typeparam name="T">The type of the values read.</typeparam>
        /// <param name="connectionString">The connection string of the database.</param>
        /// <param name="query">The query producing the values.</param>
        /// <returns>Returns a new <see cref="SqlParameterData{T}"/>.</returns>
        public static SqlParameterData<T> CreateSqlData<T>(string connectionString, string query)
        {
            // The command built here is handed to the returned data and is not disposed in this
            // method.
            return CreateSqlData<T>(SqlUtilities.CreateSqlCommand(connectionString, query));
        }

        /// <summary>
        /// Creates parameter data whose values are read from a column of the results of a SQL query.
        /// </summary>
        /// <typeparam name="T">The type of the values read.</typeparam>
        /// <param name="connectionString">The connection string of the database.</param>
        /// <param name="query">The query producing the values.</param>
        /// <param name="columnIndex">The index of the column holding the values.</param>
        /// <returns>Returns a new <see cref="SqlParameterData{T}"/>.</returns>
        public static SqlParameterData<T> CreateSqlData<T>(string connectionString, string query, int columnIndex)
        {
            // Same as the overload above, with values taken from the column at columnIndex.
            return CreateSqlData<T>(SqlUtilities.CreateSqlCommand(connectionString, query), columnIndex);
        }

        /// <summary>
        /// Creates parameter data whose values are read from a named column of the results of a SQL query.
        /// </summary>
        /// <typeparam name="T">The type of the values read.</typeparam>
        /// <param name="connectionString">The connection string of the database.</param>
        /// <param name="query">The query producing the values.</param>
        /// <param name="columnName">The name of the column holding the values.</param>
        /// <returns>Returns a new <see cref="SqlParameterData{T}"/>.</returns>
        public static SqlParameterData<T> CreateSqlData<T>(string connectionString, string query, string columnName)
        {
            // Same as the overload above, with values taken from the column named columnName.
            return CreateSqlData<T>(SqlUtilities.CreateSqlCommand(connectionString, query), columnName);
        }

        /// <summary>
        /// Creates parameter data whose values are read from the results of a SQL command.
        /// </summary>
        /// <typeparam name="T">The type of the values read.</typeparam>
        /// <param name="command">The command producing the values.</param>
        /// <returns>Returns a new <see cref="SqlParameterData{T}"/>.</returns>
        public static SqlParameterData<T> CreateSqlData<T>(SqlCommand command)
        {
            // The caller's command is stored as given. Its lifetime stays with the caller, or with
            // the returned data.
            return new SqlParameterData<T> { Command = command };
        }

        /// <summary>
        /// Creates parameter data whose values are read from a column of the results of a SQL command.
        /// </summary>
        /// <typeparam name="T">The type of the values read.</typeparam>
        /// <param name="command">The command producing the values.</param>
        /// <param name="columnIndex">The index of the column holding the values.</param>
        /// <returns>Returns a new <see cref="SqlParameterData{T}"/>.</returns>
        public static SqlParameterData<T> CreateSqlData<T>(SqlCommand command, int columnIndex)
        {
            // Only ColumnIndex is set. ColumnName keeps whatever default SqlParameterData gives
            // it.
            return new SqlParameterData<T> { Command = command, ColumnIndex = columnIndex };
        }

        /// <summary>
        /// Creates parameter data whose values are read from a named column of the results of a SQL command.
        /// </summary>
        /// <typeparam name="T">The type of the values read.</typeparam>
        /// <param name="command">The command producing the values.</param>
        /// <param name="columnName">The name of the column holding the values.</param>
        /// <returns>Returns a new <see cref="SqlParameterData{T}"/>.</returns>
        public static SqlParameterData<T> CreateSqlData<T>(SqlCommand command, string columnName)
        {
            // Only ColumnName is set. ColumnIndex keeps whatever default SqlParameterData gives
            // it.
            return new SqlParameterData<T> { Command = command, ColumnName = columnName };
        }

        /// <summary>
        /// Invokes the data driven testing of a method with the parameters read from a SQL query.
        /// </summary>
        /// <param name="toInvoke">The method to be run as part of the data-driven test.</param>
        /// <param name="connectionString">The connection string of the database.</param>
        /// <param name="query">The query producing the parameters.</param>
        /// <param name="expandCombinatorials">Whether or not the read values are expanded combinatorially.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        protected void InvokeWithSqlData(MethodInfo toInvoke, string connectionString, string query,
            bool expandCombinatorials, params Constraint[] constraints)
        {
            // This forwards with tableIndex -1, the value every overload without a table index
            // passes.
            InvokeWithSqlData(toInvoke, connectionString, query, -1, expandCombinatorials, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method with the parameters read from a SQL query.
        /// </summary>
        /// <param name="toInvoke">The method to be run as part of the data-driven test.</param>
        /// <param name="connectionString">The connection string of the database.</param>
        /// <param name="query">The query producing the parameters.</param>
        /// <param name="tableIndex">The index of the result table to read.</param>
        /// <param name="expandCombinatorials">Whether or not the read values are expanded combinatorially.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        protected void InvokeWithSqlData(MethodInfo toInvoke, string connectionString, string query, int tableIndex,
            bool expandCombinatorials, params Constraint[] constraints)
        {
            // The using block keeps the command alive for the whole invocation and disposes it
            // afterwards, because this method created it.
            using (SqlCommand command = SqlUtilities.CreateSqlCommand(connectionString, query))
            {
                // The command is used while still inside the using block. The engine must not need
                // it after this call returns.
                InvokeWithSqlData(toInvoke, command, tableIndex, expandCombinatorials, constraints);
            }
        }

        /// <summary>
        /// Invokes the data driven testing of a method with the parameters read from a SQL command.
        /// </summary>
        /// <param name="toInvoke">The method to be run as part of the data-driven test.</param>
        /// <param name="command">The command producing the parameters.</param>
        /// <param name="expandCombinatorials">Whether or not the read values are expanded combinatorially.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        protected void InvokeWithSqlData(MethodInfo toInvoke, SqlCommand command, bool expandCombinatorials,
            params Constraint[] constraints)
        {
            // This forwards with tableIndex -1. The caller keeps ownership of the command, which
            // is not disposed here.
            InvokeWithSqlData(toInvoke, command, -1, expandCombinatorials, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method with the parameters read from a SQL command.
        /// </summary>
        /// <param name="toInvoke">The method to be run as part of the data-driven test.</param>
        /// <param name="command">The command producing the parameters.</param>
        /// <param name="tableIndex">The index of the result table to read.</param>
        /// <param name="expandCombinatorials">Whether or not the read values are expanded combinatorially.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        protected void InvokeWithSqlData(MethodInfo toInvoke, SqlCommand command, int tableIndex,
            bool expandCombinatorials, params Constraint[] constraints)
        {
            // The reader holds the command without owning it. Disposal stays with whoever created
            // the command.
            DBParametersReader reader = new DBParametersReader
            {
                Command = command,
                TableIndex = tableIndex,
                ExpandCombinatorials = expandCombinatorials
            };

            // The engine is disposed when invocation ends. The external processor gets the same
            // Seed as the engine, so values drawn while reading follow the current seed.
            using (ProcessorEngine processor = new ProcessorEngine(
                this,
                toInvoke,
                this.masterSeed,
                this.Seed,
                new ProcessorEventSink[] { new ExternalParametersProcessor(this.Seed, reader) }))
            {
                // rows, parameters and onException are all null because the parameters come from
                // the ExternalParametersProcessor sink. Combinations are n-wise at this.Order, as
                // with in-memory data.
                processor.Invoke(null, null, null, typeof(NWiseCombinationCollection), this.Order, constraints);
            }
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 1 parameter.
        /// </summary>
        protected void Invoke<T>(Action<T> toInvoke, ParameterData<T> parameter1, params Constraint[] constraints)
        {
            // Each argument is checked in declaration order, so the exception names the first null
            // argument. A null constraints array is not checked; it is carried through as null to
            // the engine.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }

            // This goes to the general Delegate overload. The single ParameterData supplies the
            // method's only parameter.
            Invoke(toInvoke, new ParameterData[] { parameter1 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 1 parameter.
        /// </summary>
        protected void Invoke<T>(Action<T> toInvoke, ParameterData<T> parameter1, params Constraint<T>[] constraints)
        {
            // This is the same check as the untyped overload; only the element type of constraints
            // differs.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }

            // Constraint<T>[] converts to IEnumerable<Delegate> through array covariance and the
            // covariance of IEnumerable<T> in .NET 4, so typed constraints reach the engine as
            // plain delegates.
            Invoke(toInvoke, new ParameterData[] { parameter1 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 2 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2>(Action<TParameter1, TParameter2> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            params Constraint[] constraints)
        {
            // toInvoke is checked first, then each parameter in order, so the first null found is
            // the one reported.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }

            // The array order is the method's parameter order: parameter1 fills the first argument
            // and parameter2 the second.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 2 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2>(Action<TParameter1, TParameter2> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            params Constraint<TParameter1, TParameter2>[] constraints)
        {
            // The typed constraint here takes the two values in the same order as the
            // ParameterData arguments.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }

            // The typed constraints reach the engine as Delegate values; a constraint returning
            // false skips that combination.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 3 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3>(
            Action<TParameter1, TParameter2, TParameter3> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3,
            params Constraint[] constraints)
        {
            // All three parameters must be non-null; there is no default data for an omitted one.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }

            // The three entries are matched to the method's parameters by position, and names are
            // reflected from toInvoke.Method.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 3 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3>(
            Action<TParameter1, TParameter2, TParameter3> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3,
            params Constraint<TParameter1, TParameter2, TParameter3>[] constraints)
        {
            // The constraint's type arguments follow the same order as parameter1 to parameter3.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }

            // This forwards the same three-entry array as the untyped overload, with typed
            // constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 4 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4>(
            Action<TParameter1, TParameter2, TParameter3, TParameter4> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            params Constraint[] constraints)
        {
            // Four parameters is the largest arity that takes System.Action; from five parameters
            // on, MoreAction is used.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }

            // The four entries are in declaration order, matching Action's four arguments.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4 },
                constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 4 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4>(
            Action<TParameter1, TParameter2, TParameter3, TParameter4> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4>[] constraints)
        {
            // This is the same arity as above, with constraints typed over the four parameter
            // types.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }

            // The array order is the same as in the untyped overload, so the two overloads produce
            // the same combinations.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4 },
                constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 5 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5,
            params Constraint[] constraints)
        {
            // From five parameters on, toInvoke is a MoreAction delegate rather than an Action.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }

            // A MoreAction is still a Delegate, so the same general overload handles it.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 5 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5>[] constraints)
        {
            // The constraint parameter types follow parameter1 to parameter5 in order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }

            // These are the five entries by position, with typed constraints passed as delegates.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 6 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            params Constraint[] constraints)
        {
            // Six parameters, each checked before the array is built, so a null leaves nothing
            // half-built.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }

            // The six entries map to the six MoreAction arguments by position.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 6 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6>[] constraints)
        {
            // The typed constraint takes six values in the declaration order of the parameters.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }

            // The entries are the same as in the untyped six-parameter overload; only the
            // constraint type differs.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 7 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7,
            params Constraint[] constraints)
        {
            // Seven parameters, checked in order, so the exception names the first null.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }

            // The seven entries are matched by position; their names come from toInvoke.Method.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 7 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7>[] constraints)
        {
            // The constraint's seven type arguments must line up with parameter1 to parameter7.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }

            // The seven entries are forwarded with the typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 8 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            params Constraint[] constraints)
        {
            // Eight parameters, checked in order, so the first null argument is reported.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }

            // The array order equals the MoreAction argument order, first to eighth.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 8 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8>[] constraints)
        {
            // The typed constraint receives the eight values in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }

            // The eight entries are forwarded; the constraints reach the engine as plain
            // delegates.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 9 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9,
            params Constraint[] constraints)
        {
            // Nine parameters, checked in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }

            // The nine entries are matched to the method's parameters by position.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 9 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9>[] constraints)
        {
            // The constraint's type arguments follow parameter1 to parameter9.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }

            // These are the same nine entries as the untyped overload, with typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 10 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            params Constraint[] constraints)
        {
            // Ten parameters, checked in order, so the exception names the first null.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }

            // The ten entries map to MoreAction's ten arguments by position.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 10 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10>[] constraints)
        {
            // The constraint receives ten values in the order of the ParameterData arguments.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }

            // The ten entries are forwarded with the typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 11 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11,
            params Constraint[] constraints)
        {
            // Eleven parameters, checked in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }

            // The eleven entries are matched by position; their names are reflected from
            // toInvoke.Method.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 11 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11>[] constraints)
        {
            // The constraint's eleven type arguments line up with parameter1 to parameter11.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }

            // These are the same eleven entries as the untyped overload, with typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 12 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            params Constraint[] constraints)
        {
            // Twelve parameters, checked in order, so the first null is reported.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }

            // The twelve entries, in the order of the method's parameters.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 12 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12>[] constraints)
        {
            // The typed constraint takes twelve values in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }

            // The twelve entries are forwarded; the constraints pass on as Delegate values.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 13 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13,
            params Constraint[] constraints)
        {
            // Thirteen parameters, checked in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }

            // The thirteen entries are matched to MoreAction's arguments by position.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 13 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13>[] constraints)
        {
            // The constraint's type arguments follow parameter1 to parameter13.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }

            // These are the same thirteen entries as the untyped overload, with typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 14 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            params Constraint[] constraints)
        {
            // Fourteen parameters, checked in order, so the exception names the first null.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }

            // The fourteen entries, in the order of the method's parameters.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 14 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14>[] constraints)
        {
            // The typed constraint receives fourteen values in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }

            // The fourteen entries are forwarded with the typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 15 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15,
            params Constraint[] constraints)
        {
            // Fifteen parameters, checked in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }

            // The fifteen entries are matched by position; their names come from toInvoke.Method.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 15 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15>[] constraints)
        {
            // The constraint's fifteen type arguments line up with the parameters in order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }

            // These are the same fifteen entries as the untyped overload, with typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 16 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            params Constraint[] constraints)
        {
            // Sixteen parameters, checked in order, so the first null is reported.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }

            // The sixteen entries map to MoreAction's arguments by position.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 16 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16>[] constraints)
        {
            // The typed constraint takes sixteen values in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }

            // The sixteen entries are forwarded; the constraints pass on as Delegate values.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 17 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17,
            params Constraint[] constraints)
        {
            // Seventeen parameters, checked in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }

            // The seventeen entries, in the order of the method's parameters.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 17 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17>[] constraints)
        {
            // The constraint's type arguments follow parameter1 to parameter17.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }

            // These are the same seventeen entries as the untyped overload, with typed
            // constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 18 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17, ParameterData<TParameter18> parameter18,
            params Constraint[] constraints)
        {
            // Eighteen parameters, checked in order, so the exception names the first null.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }
            if (parameter18 == null)
            {
                throw new ArgumentNullException("parameter18");
            }

            // The eighteen entries are matched to the method's parameters by position.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17, parameter18 },
                constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 18 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17, ParameterData<TParameter18> parameter18,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18>[] constraints)
        {
            // The typed constraint receives eighteen values in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }
            if (parameter18 == null)
            {
                throw new ArgumentNullException("parameter18");
            }

            // The eighteen entries are forwarded with the typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17, parameter18 },
                constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 19 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18,
                TParameter19> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17, ParameterData<TParameter18> parameter18,
            ParameterData<TParameter19> parameter19,
            params Constraint[] constraints)
        {
            // Nineteen parameters, checked in declaration order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }
            if (parameter18 == null)
            {
                throw new ArgumentNullException("parameter18");
            }
            if (parameter19 == null)
            {
                throw new ArgumentNullException("parameter19");
            }

            // The nineteen entries map to MoreAction's arguments by position.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17, parameter18,
                parameter19 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 19 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18,
                TParameter19> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17, ParameterData<TParameter18> parameter18,
            ParameterData<TParameter19> parameter19,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18,
                TParameter19>[] constraints)
        {
            // The constraint's nineteen type arguments line up with the parameters in order.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }
            if (parameter18 == null)
            {
                throw new ArgumentNullException("parameter18");
            }
            if (parameter19 == null)
            {
                throw new ArgumentNullException("parameter19");
            }

            // These are the same nineteen entries as the untyped overload, with typed constraints.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17, parameter18,
                parameter19 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 20 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19, TParameter20>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18,
                TParameter19, TParameter20> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17, ParameterData<TParameter18> parameter18,
            ParameterData<TParameter19> parameter19, ParameterData<TParameter20> parameter20,
            params Constraint[] constraints)
        {
            // Twenty parameters is the largest arity these overloads accept. Methods with more
            // parameters have to go through the MethodInfo or name-based overloads.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }
            if (parameter18 == null)
            {
                throw new ArgumentNullException("parameter18");
            }
            if (parameter19 == null)
            {
                throw new ArgumentNullException("parameter19");
            }
            if (parameter20 == null)
            {
                throw new ArgumentNullException("parameter20");
            }

            // The twenty entries, in the order of the method's parameters, with names reflected
            // from toInvoke.Method.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17, parameter18,
                parameter19, parameter20 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of a method taking 20 parameters.
        /// </summary>
        protected void Invoke<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
            TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12, TParameter13,
            TParameter14, TParameter15, TParameter16, TParameter17, TParameter18, TParameter19, TParameter20>(
            MoreAction<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18,
                TParameter19, TParameter20> toInvoke,
            ParameterData<TParameter1> parameter1, ParameterData<TParameter2> parameter2,
            ParameterData<TParameter3> parameter3, ParameterData<TParameter4> parameter4,
            ParameterData<TParameter5> parameter5, ParameterData<TParameter6> parameter6,
            ParameterData<TParameter7> parameter7, ParameterData<TParameter8> parameter8,
            ParameterData<TParameter9> parameter9, ParameterData<TParameter10> parameter10,
            ParameterData<TParameter11> parameter11, ParameterData<TParameter12> parameter12,
            ParameterData<TParameter13> parameter13, ParameterData<TParameter14> parameter14,
            ParameterData<TParameter15> parameter15, ParameterData<TParameter16> parameter16,
            ParameterData<TParameter17> parameter17, ParameterData<TParameter18> parameter18,
            ParameterData<TParameter19> parameter19, ParameterData<TParameter20> parameter20,
            params Constraint<TParameter1, TParameter2, TParameter3, TParameter4, TParameter5, TParameter6,
                TParameter7, TParameter8, TParameter9, TParameter10, TParameter11, TParameter12,
                TParameter13, TParameter14, TParameter15, TParameter16, TParameter17, TParameter18,
                TParameter19, TParameter20>[] constraints)
        {
            // The typed constraint takes twenty values in the declaration order of the parameters.
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }
            if (parameter1 == null)
            {
                throw new ArgumentNullException("parameter1");
            }
            if (parameter2 == null)
            {
                throw new ArgumentNullException("parameter2");
            }
            if (parameter3 == null)
            {
                throw new ArgumentNullException("parameter3");
            }
            if (parameter4 == null)
            {
                throw new ArgumentNullException("parameter4");
            }
            if (parameter5 == null)
            {
                throw new ArgumentNullException("parameter5");
            }
            if (parameter6 == null)
            {
                throw new ArgumentNullException("parameter6");
            }
            if (parameter7 == null)
            {
                throw new ArgumentNullException("parameter7");
            }
            if (parameter8 == null)
            {
                throw new ArgumentNullException("parameter8");
            }
            if (parameter9 == null)
            {
                throw new ArgumentNullException("parameter9");
            }
            if (parameter10 == null)
            {
                throw new ArgumentNullException("parameter10");
            }
            if (parameter11 == null)
            {
                throw new ArgumentNullException("parameter11");
            }
            if (parameter12 == null)
            {
                throw new ArgumentNullException("parameter12");
            }
            if (parameter13 == null)
            {
                throw new ArgumentNullException("parameter13");
            }
            if (parameter14 == null)
            {
                throw new ArgumentNullException("parameter14");
            }
            if (parameter15 == null)
            {
                throw new ArgumentNullException("parameter15");
            }
            if (parameter16 == null)
            {
                throw new ArgumentNullException("parameter16");
            }
            if (parameter17 == null)
            {
                throw new ArgumentNullException("parameter17");
            }
            if (parameter18 == null)
            {
                throw new ArgumentNullException("parameter18");
            }
            if (parameter19 == null)
            {
                throw new ArgumentNullException("parameter19");
            }
            if (parameter20 == null)
            {
                throw new ArgumentNullException("parameter20");
            }

            // These are the same twenty entries as the untyped overload; typed constraints reach
            // the engine as Delegate values.
            Invoke(toInvoke, new ParameterData[] { parameter1, parameter2, parameter3, parameter4,
                parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11,
                parameter12, parameter13, parameter14, parameter15, parameter16, parameter17, parameter18,
                parameter19, parameter20 }, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of an arbitrary delegate (Action or Func) based on the parameters
        /// provided for those delegates.
        /// </summary>
        /// <param name="toInvoke">The method to be run as part of the data-driven test.</param>
        /// <param name="parameters">The parameters which describe how the test should proceed.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        protected void Invoke(Delegate toInvoke, IEnumerable<ParameterData> parameters, IEnumerable<Delegate> constraints)
        {
            // Only the delegate is checked here; a null parameters argument is rejected later by
            // Invoke(MethodInfo, ...).
            if (toInvoke == null)
            {
                throw new ArgumentNullException("toInvoke");
            }

            // Names are filled in from toInvoke.Method before anything runs, so the order of
            // parameters must match the order of that method's parameters.
            ParameterData.ReflectNameFromOrder(toInvoke.Method, parameters);
            // Only the MethodInfo goes on; the delegate's target object is not passed any further
            // by this call.
            Invoke(toInvoke.Method, parameters, constraints);
        }

        /// <summary>
        /// Invokes the data driven testing of an arbitrary delegate (Action or Func) based on the parameters
        /// provided for those delegates.
        /// </summary>
        /// <param name="methodName">The name of the method to be invoked.</param>
        /// <param name="parameters">The parameters which describe how the test should proceed.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        protected void Invoke(string methodName, IEnumerable<ParameterData> parameters, 
            IEnumerable<Delegate> constraints)
        {
            // An empty name is rejected before reflection, so GetMethods is never searched for an
            // empty string.
            if (string.IsNullOrEmpty(methodName))
            {
                throw new ArgumentException(ErrorMessages.MethodNameIsEmpty, "methodName");
            }

            // The search uses the runtime type, so derived test classes are searched. With
            // NonPublic and without DeclaredOnly, private methods declared on base classes are not
            // returned.
            IEnumerable<MethodInfo> potentialMethods = 
                GetType().GetMethods(
                BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(a => 
                    { 
                        // Names are compared ordinally and case-sensitively. A name differing only
                        // in case is not found.
                        return string.Compare(a.Name, methodName, StringComparison.Ordinal) == 0; 
                    });

            // A single match is used as it is, even if its parameters do not fit the supplied
            // data.
            MethodInfo method = potentialMethods.FirstOrDefault();

            // No method of that name exists on the type; the caller gets an ArgumentException
            // naming methodName.
            if (method == null)
            {
                //The method does not exist.  Unhappy days.
                throw new ArgumentException(string.Format(
                    CultureInfo.InvariantCulture,
                    ErrorMessages.InvalidMethodName,
                    methodName), "methodName");
            }

            //There is more than one method of this name, so locate one that fits the provided
            //parameter list.
            if (potentialMethods.Count() > 1)
            {
                // Only when the name is overloaded is the choice made from the supplied parameter
                // data.
                method = ParameterData.FindMethodByParameters(this, methodName, parameters);

                if (method == null)
                {
                    //Nope.  Try to generate something useful and error out
                    string exceptionMessage = GenerateFailedToResolveMethodError(methodName, parameters);
                    // The message lists the parameter names when any were given, otherwise only
                    // their types.
                    throw new ArgumentException(exceptionMessage, "methodName");
                }
            }

            // method is non-null here, because both failure paths above have already thrown.
            Invoke(method, parameters, constraints);
        }

        /// <summary>
        /// Generates the error to indicate a failiure to resolve an ambiguous method.
        /// </summary>
        /// <param name="methodName">The method that was ambiguous.</param>
        /// <param name="parameters">The parameters that were not sufficient to resolve the method.</param>
        /// <returns>Returns a <see cref="String"/> containing a message to show the user in the case
        /// that a method cannot be resolved.</returns>
        private static string GenerateFailedToResolveMethodError(string methodName, IEnumerable<ParameterData> parameters)
        {
            // Two lists are built in one pass: names only where a name is set, and types for every
            // parameter.
            StringBuilder namedParameters = new StringBuilder();
            StringBuilder typedParameters = new StringBuilder();

            foreach (ParameterData parameter in parameters)
            {
                // The separator goes before each entry after the first, so neither list ends with
                // a comma.
                if (namedParameters.Length > 0)
                {
                    namedParameters.Append(", ");
                }

                // The separator is decided separately for each list, because a parameter with no
                // name adds nothing to the name list.
                if (typedParameters.Length > 0)
                {
                    typedParameters.Append(", ");
                }

                // Parameters with an empty name are left out of the named list, although their
                // types still appear.
                if (!string.IsNullOrEmpty(parameter.Name))
                {
                    namedParameters.Append(parameter.Name);
                }

                typedParameters.Append(parameter.ParameterType.Name);
            }

            // If no parameter had a name, the positional-only message is used, so the user is not
            // shown an empty name list.
            string exceptionMessage = namedParameters.Length == 0
                ? ErrorMessages.CouldNotProperlyResolveMethodPositionalOnly
                : ErrorMessages.CouldNotProperlyResolveMethodWithNamedParameters;

            return string.Format(
                CultureInfo.InvariantCulture,
                exceptionMessage,
                methodName,
                namedParameters.ToString(),
                typedParameters.ToString());
        }

        /// <summary>
        /// Invokes the data driven testing of an arbitrary delegate (Action or Func).
        /// </summary>
        /// <param name="methodName">The name of the method to be invoked.</param>
        protected void Invoke(string methodName)
        {
            // This check repeats the one in the overload it forwards to, so the error is raised
            // with this method on the stack.
            if (string.IsNullOrEmpty(methodName))
            {
                throw new ArgumentException(ErrorMessages.MethodNameIsEmpty, "methodName");
            }

            // The cast sends the null to the Predicate<Exception> overload.
            this.Invoke(methodName, (Predicate<Exception>)null);
        }

        /// <summary>
        /// Invokes the data driven testing of an arbitrary delegate (Action or Func) based on the parameters
        /// provided for those delegates.
        /// </summary>
        /// <param name="methodName">The name of the method to be invoked.</param>
        /// <param name="onException">The optional exception handler.</param>
        protected void Invoke(string methodName, Predicate<Exception> onException)
        {
            // This is the same empty-name check as the overload below, done before forwarding.
            if (string.IsNullOrEmpty(methodName))
            {
                throw new ArgumentException(ErrorMessages.MethodNameIsEmpty, "methodName");
            }

            // Because onException is a Predicate<Exception>, this call resolves to the rows
            // overload, with rows null.
            Invoke(methodName, null, onException);
        }

        /// <summary>
        /// Invokes the data driven testing of an arbitrary delegate (Action or Func) based on the parameters
        /// provided for those delegates.
        /// </summary>
        /// <param name="methodName">The name of the method to be invoked.</param>
        /// <param name="rows">A group container which provides optional rows of data.</param>
        /// <param name="onException">The optional exception handler.</param>
        protected void Invoke(string methodName, CompoundCollection<object> rows, Predicate<Exception> onException)
        {
            // This overload reports an empty name with ErrorMessages.EmptyMethodName.
            if (string.IsNullOrEmpty(methodName))
            {
                throw new ArgumentException(ErrorMessages.EmptyMethodName, "methodName");
            }

            // Type.GetMethod with a name alone throws AmbiguousMatchException when the name is
            // overloaded on the type. This path therefore needs a method name that is not
            // overloaded.
            MethodInfo toInvoke = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | 
                BindingFlags.Public | BindingFlags.NonPublic);

            // A missing method is reported as an ArgumentException rather than a
            // NullReferenceException later on.
            if (toInvoke == null)
            {
                throw new ArgumentException(string.Format(
                    CultureInfo.InvariantCulture,
                    ErrorMessages.InvalidMethodName,
                    methodName), "methodName");
            }

            // This runs with no parameter data and no constraints. Values come from rows, if there
            // are any.
            InvokeFull(toInvoke, null, null, rows, onException);
        }

        /// <summary>
        /// Invokes the data driven testing of an arbitrary delegate based on the parameters
        /// provided for those delegates.
        /// </summary>
        /// <param name="method">The method to be invoked for the test.</param>
        /// <param name="parameters">The parameters which describe how the test should proceed.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        protected virtual void Invoke(MethodInfo method, IEnumerable<ParameterData> parameters, 
            IEnumerable<Delegate> constraints)
        {
            // This virtual entry point demands a non-null method and parameters. InvokeFull itself
            // accepts null parameters for the rows path.
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }
            
            // A null parameters argument is rejected here, even though InvokeFull would accept it.
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // No rows and no exception handler are used on this path.
            this.InvokeFull(method, parameters, constraints, null, null);
        }

        /// <summary>
        /// Invokes the data driven testing of an arbitrary delegate (Action or Func) based on the parameters
        /// provided for those delegates.
        /// </summary>
        /// <param name="method">The method to be invoked for the test.</param>
        /// <param name="parameters">The parameters which describe how the test should proceed.</param>
        /// <param name="constraints">The contraints defined to limit the variations of parameters.</param>
        /// <param name="rows">A compound collection of actual method call parameters.</param>
        /// <param name="onException">An optional method to call that specifies whether or not a particular exception
        /// to be thrown is actually meant to indicate failure or a pass.</param>
        protected IEnumerable<VariantExecutionInformation> InvokeFull(MethodInfo method,
            IEnumerable<ParameterData> parameters, IEnumerable<Delegate> constraints, CompoundCollection<object> rows,
            Predicate<Exception> onException)
        {
            // method is the only required argument. parameters, constraints, rows and onException
            // may each be null.
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            // Null parameters skip naming entirely, as on the rows-only path.
            if (parameters != null)
            {
                // Names are reflected only when some parameter lacks one, so names set by the
                // caller are kept when all are present.
                if (parameters.Any(parameter => string.IsNullOrWhiteSpace(parameter.Name)))
                {
                    //Obtain the names of the parameters before we go to far...
                    ParameterData.ReflectNameFromOrder(method, parameters);
                }
            }

            // This is declared outside the using block so that the result outlives the engine's
            // disposal.
            IEnumerable<VariantExecutionInformation> answer;
            // This test is the sink receiving the engine's events, and no extra sinks are added,
            // unlike the SQL path.
            using (ProcessorEngine processor = new ProcessorEngine(
                this,
                method,
                this.masterSeed,
                this.Seed,
                new ProcessorEventSink[0] { }))
            {
                // The combination type and order match the SQL path. A null constraint list is
                // passed through as null, not as an empty array.
                answer = processor.Invoke(
                    rows,
                    parameters,
                    onException,
                    typeof(NWiseCombinationCollection),
                    this.Order,
                    constraints != null ? constraints.ToArray() : null);
            }

            // This runs only after the engine has finished and been disposed, so it sees every
            // variant's result.
            ReflectInnerResults();

            // This returns whatever the engine produced for the variants.
            return answer;
        }

        /// <summary>
        /// Reflects inner results of a test onto the current result and, for a root context with a single
        /// result on its stack, marks the current result as pending.
        /// </summary>
        private void ReflectInnerResults()
        {
            // Inner results are reflected onto the current result first, before its outcome is
            // possibly reset below.
            CurrentResult.ReflectInnerResults();

            // This context is read fresh; it can be null, and the null case skips the pending
            // mark.
            TestResultContext context = TestResultContext.CurrentContext;

            // Only the root result, with nothing pushed above it, is set to Pending. Nested
            // results keep the outcome that reflection gave them.
            if (context != null && context.IsRootContext && context.ResultStackDepth == 1)
            {
                //ROOT CONTEXTS ONLY...
                //The final outcome of the root result is decided once all of its variants
                //have been processed.
                CurrentResult.Outcome = Microsoft.VisualStudio.TestTools.Common.TestOutcome.Pending;
            }
        }

        /// <summary>
        /// Determines how a specific unit test will proceed when a developer has provided an exception handler.
        /// </summary>
        /// <param name="exception">The exception that was caused.</param>
        /// <param name="arguments">The arguments to the exception.</param>
        /// <returns>Returns <b>true</b> if the test should be marked as a pass, <b>false</b> if the test
        /// should be marked as a failure.  In all cases, <b>true</b> is the default.</returns>
        protected virtual bool ProcessDataDrivenException(Exception exception, IEnumerable<NamedArgument> arguments)
        {
            // The base default returns true for every exception. Derived classes override this to
            // judge individual exceptions.
            return true;
        }

        /// <summary>
        /// Occurs when the overall set of parameters is being expanded combinatorially.
        /// </summary>
        /// <param name="sender">The component sending the event.</param>
        /// <param name="args">The event arguments which describe how processing proceeded.</param>
        /// <returns>Returns whatever item the processing sink wishes to be sent to the next sink
        /// in the processing chain.</returns>
        protected override object OnExpandingCombinatorials(object sender, PreExpansionEventArgs args)
        {
            // args is checked before its Seed is read on the next line.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The expansion seed is recorded before the base sink runs, so the last expansion's
            // seed is available when a variant later throws. The expansion starts from that seed,
            // as [Repro] restarts it, so that a reproduction expands the same variants.
            this.reproSeed = args.Seed.Value;
            args.Seed.Reset(this.reproSeed);
            // The base result is passed on unchanged as the item for the next sink.
            return base.OnExpandingCombinatorials(sender, args);
        }

        /// <summary>
        /// Occurs when the variant leads to an exception being thrown.
        /// </summary>
        /// <param name="sender">The component sending the event.</param>
        /// <param name="args">The event arguments which describe how processing proceeded.</param>
        /// <param name="fromInvokingVariant">The item returned from OnInvokingVariant, useful for chains of processing sinks.</param>
        /// <param name="fromStartingInvocation">The item returned from OnStartingInvocation, useful for chains of processing sinks.</param>
        /// <returns>Returns whatever item the processing sink wishes to be sent to the next sink
        /// in the processing chain.</returns>
        protected override object OnVariantException(object sender, InvocationExceptionEventArgs args, 
            object fromInvokingVariant, object fromStartingInvocation)
        {
            // args is checked before the variant information it carries is used.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Trace output reaches the test's output; Console output would stay on the variant's result.
            System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, ErrorMessages.ReproData, reproSeed, args.VariantIndex + 1));

            // The base sink runs first. Its return value is what this method hands on, whatever
            // the handlers below do.
            object answer = base.OnVariantException(sender, args, fromInvokingVariant, fromStartingInvocation);

            // Subscribers are told after the base sink and before ProcessDataDrivenException runs.
            if (this.InvocationExceptionOccurred != null)
            {
                this.InvocationExceptionOccurred(this, args);
            }

            // Arguments are formatted through FormatParameter(string, object), so overrides of the
            // formatter also change what the handler receives.
            this.ProcessDataDrivenException(
                args.VariantExecutionInformation.Exception, 
                args.VariantExecutionInformation.MethodInfo.GenerateNamedArgumentList(
                FormatParameter, args.VariantExecutionInformation.VariationData));

            // This returns the base sink's item, not anything produced by the handler.
            return answer;
        }

        /// <summary>
        /// Processes the result of a test following the invocation of the test.
        /// </summary>
        /// <param name="arguments">The arguments passed to the test (and compacted
        /// into a single string which would be appropriate to display for the 
        /// particular test).</param>
        /// <param name="occurred">The exception that occurred, if any, or <b>null</b> 
        /// if no <see cref="Exception"/> was encountered.</param>
        /// <returns>Returns the a <see cref="TestResult"/> which describes the 
        /// result of processing the test.</returns>
        /// <remarks>By default, pass the results along to the calling framework.</remarks>
        protected virtual TestResult ProcessTestResult(string arguments, Exception occurred)
        {
            // Any exception marks the variant as not passed. No exception always means Passed.
            if (occurred != null)
            {
                // Only AssertInconclusiveException maps to Inconclusive. Every other exception,
                // including failed asserts, maps to Failed.
                CurrentResult.Outcome = occurred is AssertInconclusiveException ? 
                    TestOutcome.Inconclusive : TestOutcome.Failed;

                // The message and stack trace are stored so that the summary and console output
                // can show them.
                CurrentResult.ErrorMessage = occurred.Message;
                CurrentResult.ErrorStackTrace = occurred.StackTrace;
            }
            else
            {
                CurrentResult.Outcome = TestOutcome.Passed;
            }

            // DataRowInfo is looked up by reflection, including non-public members, because it is
            // not reached through a public member here.
            PropertyInfo datarow = CurrentResult.GetType().GetProperty("DataRowInfo", BindingFlags.Instance |
                BindingFlags.Public | BindingFlags.NonPublic);

            // If the property does not exist, the data row is simply not set.
            if (datarow != null)
            {
                datarow.SetValue(CurrentResult, arguments, null);
            }

            // The doubled braces produce literal braces. For example, name Add with arguments "a =
            // 1, b = 2" becomes "Add {a = 1, b = 2}". Each call appends again, so calling twice on
            // the same result nests the suffix.
            CurrentResult.TestName = string.Format(CultureInfo.InvariantCulture, "{0} {{{1}}}",
                CurrentResult.TestName, arguments ?? "[null]");

            // This returns the same object that CurrentResult currently refers to.
            return CurrentResult;
        }

        /// <summary>
        /// Adds a sub result to the <see cref="DataDrivenTest"/>.
        /// </summary>
        /// <param name="passed">Indicates whether or not the result with the given string succeeded.</param>
        /// <param name="result">The result to add as a sub-result.</param>
        /// <returns>Returns the sub-result.</returns>
        protected TestResult AddSubResult(bool passed, string result)
        {
            // The new result is created as Pending and is then given its outcome here.
            TestResult answer = this.AddSubResult();

            // Only Passed or Failed can be set through this overload; there is no Inconclusive.
            answer.Outcome = passed ? TestOutcome.Passed : TestOutcome.Failed;
            // The text is stored as ErrorMessage whether or not the result passed.
            answer.ErrorMessage = result;

            return answer;
        }

        /// <summary>
        /// Invoked before a DataDrivenTest is about to start.
        /// </summary>
        /// <param name="startWith">The parameters passed into the method (these may be changed).</param>
        /// <returns>Returns the method parameters to invoke the method with.</returns>
        protected virtual IList<object> StartDataDrivenTest(IList<object> startWith)
        {
            // The default returns the same list, which OnInvokingVariant treats as "no change".
            return startWith;
        }
        
        /// <summary>
        /// Pushes to a new result context on the status stack, which causes status coming
        /// out of various other child elements to be more contained within themselves before
        /// bubbling up to the parent.
        /// </summary>
        /// <returns>Returns the new <see cref="TestResult"/> that was added 
        /// as a result of pushing the context.</returns>
        protected TestResult PushSubResult()
        {
            //Notes on how this works.  Processing calls out to a sub-engine (OnInvoking)
            //where this method can be used to signal that this result is going to be a 
            //sub-result of the currently executing test.  The test is being invoked,
            //so although it shows up in the VSTE UI as the actual test being run,
            //it is also actually simultaneously a "variant".  
            //Before returning to this method, the driver engine pushes to a new
            //validation context, which nests all validation messages for this variant
            //within the context of their own variant.
            //All the driver engine then does is handle the exception cases and
            //unexceptional result ok cases, and pop to the proper validation context
            //to ensure messages do not bubble up further than they should. 
            //The resultant effect is that an entire variant is a result that contains
            //a single result the make up that variant, even though it shows up as 
            //the current executing variant in VSTE.
            return TestResultContext.CurrentContext.PushNewResult();
        }

        /// <summary>
        /// Formats a parameter as a string.
        /// </summary>
        /// <param name="name">The base name of the parameter.</param>
        /// <param name="parameter">The parameter to process.</param>
        /// <returns>Returns a string that should be suited to transform the given parameter
        /// into an agreeable form.</returns>
        protected virtual NamedArgument FormatParameter(string name, object parameter)
        {
            //Duplicated here for API-compatibility, since it wasn't virtual before.
            return new NamedArgument(name, this.FormatParameter(parameter));
        }

        /// <summary>
        /// Formats a parameter as a string.
        /// </summary>
        /// <param name="parameter">The parameter to process.</param>
        /// <returns>Returns a string that should be suited to transform the given parameter
        /// into an agreeable form.</returns>
        protected virtual string FormatParameter(object parameter)
        {
            // A null parameter is shown as "[null]", the same placeholder
            // GenerateParameterListName uses.
            string argument = "[null]";

            if (parameter != null)
            {
                // Otherwise the display text is whatever the value's ToString returns, so types
                // without an override show their type name.
                argument = parameter.ToString();
            }

            return argument;
        }

        /// <summary>
        /// Pops the a sub result off of the result context stack (i.e. moves one level up).
        /// </summary>
        /// <returns>Returns a <see cref="TestResult"/> that describes the
        /// result of executing the test just removed from the stack.</returns>
        protected TestResult PopSubResult()
        {
            // The end time and inner results are recorded on the top result before it is popped,
            // because CurrentResult refers to it only until PopResult.
            CurrentResult.EndTime = DateTime.UtcNow;
            CurrentResult.ReflectInnerResults();
            // This returns the result just removed; CurrentResult now refers to its parent.
            return TestResultContext.CurrentContext.PopResult();
        }

        /// <summary>
        /// Adds a sub-result to the <see cref="DataDrivenTest"/>.
        /// </summary>
        /// <returns>Returns the newly allocated result.</returns>
        protected TestResult AddSubResult()
        {
            // The new inner result belongs to the result currently on top of the stack.
            TestResult answer = CurrentResult.AddInnerResult();
            // The number counts the inner results including the new one. For example, with three
            // existing inner results, a result named T becomes "T variant 4".
            answer.TestName = answer.TestName + " variant " +
                CurrentResult.GetInnerResults().Count().ToString(CultureInfo.InvariantCulture);
            // Start time is in UTC, like the other timestamps this class sets.
            answer.StartTime = DateTime.UtcNow;
            // The result starts as Pending, so a variant that never sets an outcome is reported by
            // ProcessVariantResults as neither passed nor failed.
            answer.Outcome = TestOutcome.Pending;
            // This returns the new inner result.
            return answer;
        }

        /// <summary>
        /// Occurs when a variant is about to be invoked.  This method is responsible for preparing 
        /// the data as the developer described it can be utilized by the test.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">An event argument which describes the variant.</param>
        /// <param name="fromStartingInvocation">The data returned from OnStartingInvocation.</param>
        /// <returns>Returns whatever item the processing sink wishes to be sent to the next sink
        /// in the processing chain.</returns>
        protected override object OnInvokingVariant(object sender, InvocationEventArgs args, object fromStartingInvocation)
        {
            // args is checked before the base sink or the seed reset uses it.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Let the data driven test know what's going to happen.
            base.OnInvokingVariant(sender, args, fromStartingInvocation);

            //For repeatability, set the seed of the master Random instance
            //to the seed used for just this variant.
            this.Seed.Reset(args.VariantExecutionInformation.Seed.Value);

            // The context label carries the variant's seed and index. Failures in that context can
            // then be traced back to the variant and replayed.
            string text = string.Format(CultureInfo.InvariantCulture, "Run variant {0} {1}", this.Seed.Value, args.VariantIndex);
            // This context is popped in the finally block of OnInvokedVariant. Every push here
            // must be matched there, or the cleanup check in DataDrivenTestCleanup sees the wrong
            // context.
            ValidationEngine.Instance.PushContext(text);

            // Handlers run after the push, so validation they raise is recorded under this
            // variant.
            if (this.Invoking != null)
            {
                this.Invoking(this, args);
            }

            // A null return, or the same list, leaves the parameters untouched.
            IList<object> startWith = this.StartDataDrivenTest(args.InvocationParameters);

            // If the override returned the same list, Clear would empty the very list about to be
            // copied from, so that case is excluded.
            if (startWith != null && !ReferenceEquals(startWith, args.InvocationParameters))
            {
                //The caller replaced the parameter list, so copy its contents into the original one.
                args.InvocationParameters.Clear();

                // The original list object in args is kept and refilled, so anything holding a
                // reference to it sees the new values.
                foreach (object o in startWith)
                {
                    // Values are copied in the order of the returned list, which must match the
                    // method's parameter order.
                    args.InvocationParameters.Add(o);
                }
            }

            // The names come from the method and the display values from FormatParameter, applied
            // after any replacement above.
            IEnumerable<NamedArgument> namedParameters = args.MethodInfo.GenerateNamedArgumentList(
                this.FormatParameter, args.InvocationParameters);
            // This yields text such as "a = 1, b = [null]", used both for the console and as the
            // data row.
            string parameterList = GenerateParameterListName(namedParameters);

            // The console output marks the start of each variant, so output written by the test
            // falls below its own header.
            Console.WriteLine(
                string.Format(CultureInfo.InvariantCulture, UserMessages.BeginningDataDrivenVariant, parameterList));
            Console.WriteLine();

            // The data row set here is what BuildVariantOutcomeString later prints for this
            // variant.
            CurrentResult.SetDataRow(parameterList);
            // The start time is set last, so the duration measured in OnInvokedVariant leaves out
            // the setup above.
            CurrentResult.StartTime = DateTime.UtcNow;

            // This returns the context label, which the engine hands back as fromInvokingVariant.
            return text;
        }

        /// <summary>
        /// Occurs following the invocation of a variant of the test.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">An event argument which describes the variant.</param>
        /// <param name="fromInvokingVariant">The data returned from OnInvokingVariant.</param>
        /// <param name="fromVariantException">The data returned from OnVariantException.</param>
        /// <param name="fromStartingInvocation">The data returned from OnStartingInvocation.</param>
        protected override void OnInvokedVariant(object sender, InvocationEventArgs args, object fromInvokingVariant, 
            object fromVariantException, object fromStartingInvocation)
        {
            // The finally block pops the context pushed in OnInvokingVariant, even when the body
            // throws, including for a null args.
            try
            {
                // This check is inside the try block so that a null args still leads to the pop
                // and the base call.
                if (args == null)
                {
                    throw new ArgumentNullException("args");
                }

                // The parameter list is rebuilt from the current InvocationParameters, so it
                // matches what the variant was actually called with.
                string parameterList = GenerateParameterListName(args.MethodInfo.GenerateNamedArgumentList(
                    this.FormatParameter, args.InvocationParameters));
                // This is the engine's result for the variant. The validation failure below is
                // written to CurrentResult instead.
                TestResult result = args.VariantExecutionInformation.TestResult;

                // Only Failed variants are echoed to the console. Inconclusive ones appear only in
                // the final summary.
                if (result.Outcome == TestOutcome.Failed)
                {
                    // The blank lines before and after keep the failure block apart from the
                    // variant's own output.
                    Console.WriteLine();
                    Console.WriteLine(string.Format(
                        CultureInfo.InvariantCulture,
                        ErrorMessages.VariantFailed,
                        parameterList,
                        result.ErrorMessage));
                    // The stack trace is written on its own line after the message.
                    Console.WriteLine(result.ErrorStackTrace);
                    // This closes the failure block with a blank line, matching the one before it.
                    Console.WriteLine();
                }

                // Subscribers are called before validation, so validation they add counts toward
                // this variant.
                if (this.Invoked != null)
                {
                    this.Invoked(this, args);
                }

                // A validation failure is caught here and recorded, so the remaining variants
                // still run.
                try
                {
                    //Aggregate all failures into a single exception, since the calling framework cannot report
                    //on a failure "for each variant", but only for a test for all of the individual variant
                    //outcomes.
                    ValidationEngine.Instance.Validate(this.ProduceFrameworkValidationOptions());
                }
                catch (ValidationException exception)
                {
                    //The variant failed.  Signal this to the test result, which is going to be ultimately
                    //consumed by the parent test (data driven tests combine variants into a single result
                    //overall, because their result will be rolled up as part of a single unit test, which
                    //cannot be reported as a full set of results).
                    CurrentResult.Outcome = TestOutcome.Failed;
                    // The message is the same format used at test level, with "variant" as the
                    // subject instead of "test case".
                    CurrentResult.ErrorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessages.ValidationFailed,
                        "variant", exception.Message, exception.StackTrace);
                }
            }
            finally
            {
                // This pops exactly the context pushed in OnInvokingVariant, before the base sink
                // runs.
                ValidationEngine.Instance.PopContext();
                // End time and duration are set even when validation failed or the body threw.
                CurrentResult.EndTime = DateTime.UtcNow;
                // The duration runs from the StartTime set at the end of OnInvokingVariant.
                CurrentResult.Duration = CurrentResult.EndTime - CurrentResult.StartTime;

                // The base sink is called last, after the context has been popped and timing
                // recorded.
                base.OnInvokedVariant(sender, args, fromInvokingVariant, fromVariantException, fromStartingInvocation);

            }
        }

        /// <summary>
        /// Helper method to generate an organized name of the variant given the passed arguments.
        /// </summary>
        /// <param name="arguments">The arguments that are combined to make the final string.</param>
        /// <returns>Returns a string that contains an onscreen description of the arguments to the variant.</returns>
        private static string GenerateParameterListName(IEnumerable<NamedArgument> arguments)
        {
            // A null sequence throws. An empty sequence returns an empty string.
            if (arguments == null)
            {
                throw new ArgumentNullException("arguments");
            }
            // The list is built with ", " between entries and none before the first.
            StringBuilder answer = new StringBuilder();
            foreach (NamedArgument parameter in arguments)
            {
                // The separator goes before every entry except the first.
                if (answer.Length > 0)
                {
                    answer.Append(", ");
                }

                // A null Argument is shown as "[null]", the same placeholder FormatParameter uses.
                answer.AppendFormat("{0} = {1}", parameter.Name, parameter.Argument ?? "[null]");
            }

            // This yields text such as "a = 1, b = [null]".
            return answer.ToString();
        }

        /// <summary>
        /// Reflects the result out of the context created for the unit test (but not correctly instantiated).
        /// </summary>
        /// <returns>Returns the <see cref="TestResult"/> that this <see cref="DataDrivenTest"/> should utilize.</returns>
        private TestResult ReflectResult()
        {
            // The context stays null when the test class has no usable TestContext property, and a
            // null context is passed on as it is.
            TestContext context = null;
            // MSTest fills a property named TestContext on the test class. It is read by
            // reflection because this base class declares none.
            PropertyInfo prop = this.GetType().GetProperty(
                "TestContext", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            // A property of that name with an unrelated type is ignored rather than cast.
            if (prop != null && typeof(TestContext).IsAssignableFrom(prop.PropertyType))
            {
                // The value is read from the live instance, so it is whatever MSTest assigned for
                // this test.
                context = (TestContext)prop.GetValue(this, null);
            }

            // This must run before CurrentResult is read on the next line, since CurrentResult
            // depends on the context it creates.
            TestResultContext.InitializeTestResultContext(context);
            // The result starts as Pending. ProcessVariantResults or later code decides the final
            // outcome.
            this.CurrentResult.Outcome = TestOutcome.Pending;

            // This returns the result now reachable through CurrentResult.
            return CurrentResult;
        }
    }
}
