/*
 * Carries the previous and current EC class of a class change as an EventArgs payload. The
 * constructor takes the previous class first, and both values are read-only afterwards.
 */
using System;
using Bentley.ECObjects.Schema;

namespace Bentley.Rules.UI
    {
    public class ClassChangedEventArgs : EventArgs
        {
        //Private member variables
        private IECClass m_currentClass;
        private IECClass m_previousClass;

        public ClassChangedEventArgs(IECClass previousClass, IECClass currentClass)
            {
            m_currentClass = currentClass;
            m_previousClass = previousClass;
            }

        public IECClass PreviousClass
            {
            get { return m_previousClass; }
            }

        public IECClass CurrentClass
            {
            get { return m_currentClass; }
            }
        }
    }
