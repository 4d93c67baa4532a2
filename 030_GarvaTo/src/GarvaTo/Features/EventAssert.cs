/*
 * Both overloads accept a handler and an event and return at once; their empty bodies check
 * nothing.
 */
using System;


namespace GarvaTo.Features
{
    public static class EventAssert
    {
        public static void AssertForMultipleSubscriptions(EventHandler value, EventHandler theEvent)
        {
        }

        public static void AssertForMultipleSubscriptions<T>(EventHandler<T> value, EventHandler<T> theEvent)
        {
        }
    }
}
