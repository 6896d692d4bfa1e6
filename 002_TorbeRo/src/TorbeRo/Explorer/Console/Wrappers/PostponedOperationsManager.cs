/*
 * Caches one deferred string-producing operation per pair of target object and function, starts
 * each on its first read, and relays every completion through one event. ReadPostponed finds or
 * creates the operation under a lock on the current dictionary, starts it if it is still in the
 * Created state, and returns its Result. Clear swaps in an empty dictionary, so later reads for
 * the same pair create fresh operations.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Base;

namespace TorbeRo.Explorer.Console.Wrappers
{ 
    public class PostponedOperationsManager
    {
        private Dictionary<ObjectFuncPair, PostponedOperation> s_postponedOperations = 
            new Dictionary<ObjectFuncPair, PostponedOperation>(10, new ObjectFuncPairEqualityComparer());

        private class ObjectFuncPair
        {
            public object Object { get; private set; } 
            public Fn<string> Operation { get; private set; } 
            public ObjectFuncPair(object obj, Fn<string> op)
            {
                Object = obj;
                Operation = op;
            }
        }

        private class ObjectFuncPairEqualityComparer : IEqualityComparer<ObjectFuncPair>
        {
            public bool Equals(ObjectFuncPair b1, ObjectFuncPair b2)
            {
                // Object is compared by reference because both sides are typed object, so two
                // distinct instances with equal contents make different keys.
                return (b1.Object == b2.Object && b1.Operation == b2.Operation);
            }

            public int GetHashCode(ObjectFuncPair obj)
            {
                return  (obj.Object.GetHashCode() ^ obj.Operation.GetHashCode()).GetHashCode();
            }
        }

        public string ReadPostponed(object obj, Fn<string> func)
        {
            PostponedOperation op;
            // Copied to a local so the lock and the lookup use the same dictionary even if Clear
            // replaces the field meanwhile.
            var operations = s_postponedOperations;
            lock(operations)
            { 
                var pair = new ObjectFuncPair(obj, func);
                if(!operations.ContainsKey(pair))
                {
                    op = new PostponedOperation(func);
                    op.Complete += op_Complete; 
                    operations.Add(pair, op);
                }

                op = operations[pair];
            }

            if (op.Status == PostponedOperation.OperationStatus.Created)
            {
                op.Start();
            }

            return op.Result;
        }

        void op_Complete(object sender, EventArgs e)
        {
            if(OperationComplete != null)
            {
                OperationComplete(sender, new EventArgs());
            }
        }

        public event EventHandler OperationComplete; 

        public void Clear()
        {
            s_postponedOperations = new Dictionary<ObjectFuncPair, PostponedOperation>(10, new ObjectFuncPairEqualityComparer());
        }
    }
}
