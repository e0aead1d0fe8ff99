/*
 * Stores and queries BeltaroIntegration message records in a MongoDB collection, fetched from the
 * context by the entity type name and an Engine. The queries split MessageStatus and MessageType
 * flag values into lists of single values. They match records whose status and type fall in those
 * lists, plus direction, an attempt limit and, in some queries, the model and the engine's Empresa
 * and Revenda. Status updates form a cycle: MarkToDelivery moves Created or DeliveryRetry records
 * to Delivering, MarkToDeliveryRetry returns every Delivering record to DeliveryRetry, and
 * AtualizaRegistrosReceiptId resets chosen records to DeliveryRetry with zero attempts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Interfaces;
using MongoDB.Driver;
using MongoDB.GenericRepository.Interfaces;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Context
{
    public class RepoBeltaroIntegration : BaseRepository<Entities.BeltaroIntegration>, IBeltaroIntegrationRepository
    {

        /// <summary>
        /// Hands the Mongo context and engine to BaseRepository, which owns _contextMongo for the
        /// queries below.
        /// </summary>
        public RepoBeltaroIntegration(IMongoContext mongoContext, Engine engine) : base(mongoContext, engine) { }

        public void ChangeStatus(BeltaroIntegration data, System.Exception Ex = null, Engine engine = null)
        {
            // Saves the whole entity through the base Update using the engine given here, not the
            // one from the constructor.
            base.Update(data, engine);
        }

        public async Task<IEnumerable<BeltaroIntegration>> GetByMessageId(string messageId, MessageDirection direction, Engine engine)
        {
            // Direction is compared as an int on both sides, so the record's stored value must
            // match the enum's numeric value.
            return (await _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).FindAsync(x => x.MessageId == messageId && (int)x.Direction == (int)direction)).ToEnumerable();
        }

        public async Task<IEnumerable<BeltaroIntegration>> GetOnlyDataPendingToProcess(CanonicalModel model, MessageStatus status, MessageType type, int direction, int attemps, int? pageSize = null, int? page = null, Engine engine = null)
        {
            // A missing pageSize gives a limit of 0, which MongoDB treats as no limit; with no
            // page as well, every matching record is returned.
            int limit = pageSize.HasValue ? pageSize.Value : 0;
            int actualPage = page.HasValue ? page.Value : 0;

            // Each flag in status that is set adds one value to the list. For example, Created |
            // DeliveryRetry gives [Created, DeliveryRetry]. If none of the three flags is set, the
            // list is empty, Contains never matches, and the query returns nothing.
            List<MessageStatus> listStatus = new List<MessageStatus>();
            var statusCreated = (status & MessageStatus.Created) == MessageStatus.Created;
            var statusRetry = (status & MessageStatus.DeliveryRetry) == MessageStatus.DeliveryRetry;
            var statusDelivering = (status & MessageStatus.Delivering) == MessageStatus.Delivering;

            if (statusCreated)
                listStatus.Add(MessageStatus.Created);

            if (statusRetry)
                listStatus.Add(MessageStatus.DeliveryRetry);

            if (statusDelivering)
                listStatus.Add(MessageStatus.Delivering);

            // Types are stored as ints, so the list holds int values of the set flags. If neither
            // message nor feedback is set, the result is empty.
            List<int> listType = new List<int>();

            var typeMessage = (type & MessageType.message) == MessageType.message;
            var typeFeedback = (type & MessageType.feedback) == MessageType.feedback;

            if (typeMessage)
                listType.Add((int)MessageType.message);

            if (typeFeedback)
                listType.Add((int)MessageType.feedback);


            // Records must also belong to the engine's Empresa and Revenda. They come back oldest
            // first by DateUtc. MongoDB applies Skip before Limit whatever the call order, so page
            // 2 with pageSize 10 skips 20 and returns up to 10.
            var data = _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine)
                .Find(x => x.Model == model && listStatus.Contains(x.Status) && listType.Contains(x.Type) && (int)x.Direction == direction && x.Attempt < attemps && x.Empresa == engine.Empresa && x.Revenda == engine.Revenda)
                                                    .SortBy(x => x.DateUtc)
                                                    .Limit(limit)
                                                    .Skip(actualPage * limit)
                                                    .ToList();
            return data;
        }
        /// <summary>
        /// Counts the records that GetOnlyDataPendingToProcess would match with no paging: same
        /// model, status, type, direction, attempt and Empresa/Revenda filters.
        /// </summary>
        public async Task<long> GetOnlyDataPendingToProcessCount(CanonicalModel model, MessageStatus status, MessageType type, int direction, int attemps, Engine engine)
        {
            try
            {
                List<MessageStatus> listStatus = new List<MessageStatus>();
                var statusCreated = (status & MessageStatus.Created) == MessageStatus.Created;
                var statusRetry = (status & MessageStatus.DeliveryRetry) == MessageStatus.DeliveryRetry;
                var statusDelivering = (status & MessageStatus.Delivering) == MessageStatus.Delivering;

                if (statusCreated)
                    listStatus.Add(MessageStatus.Created);

                if (statusRetry)
                    listStatus.Add(MessageStatus.DeliveryRetry);

                if (statusDelivering)
                    listStatus.Add(MessageStatus.Delivering);

                List<int> listType = new List<int>();

                var typeMessage = (type & MessageType.message) == MessageType.message;
                var typeFeedback = (type & MessageType.feedback) == MessageType.feedback;

                if (typeMessage)
                    listType.Add((int)MessageType.message);

                if (typeFeedback)
                    listType.Add((int)MessageType.feedback);

                var data = _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine)
                    .Find(x => x.Model == model && listStatus.Contains(x.Status) && listType.Contains(x.Type) && (int)x.Direction == direction && x.Attempt < attemps && x.Empresa == engine.Empresa && x.Revenda == engine.Revenda)
                                                        .SortBy(x => x.DateUtc)
                                                        .CountDocumentsAsync();
                // Reads the count task's Result, which blocks until the server answers.
                return data.Result;
            }
            catch (Exception ex)
            {

                // Prints a marker to the console and rethrows, so callers still see the failure.
                Console.WriteLine($"Erro GetOnlyDataPendingToProcessCount");
                throw ex;
            }
        }
        /// <summary>
        /// Counts pending records across every model and every Empresa/Revenda. Only status, type,
        /// direction and the attempt limit filter the collection.
        /// </summary>
        public async Task<long> GetFullSchedulersOnlyDataPendingToProcessCount(MessageStatus status, MessageType type, int direction, int attemps, Engine engine)
        {
            try
            {
                List<MessageStatus> listStatus = new List<MessageStatus>();
                var statusCreated = (status & MessageStatus.Created) == MessageStatus.Created;
                var statusRetry = (status & MessageStatus.DeliveryRetry) == MessageStatus.DeliveryRetry;
                var statusDelivering = (status & MessageStatus.Delivering) == MessageStatus.Delivering;

                if (statusCreated)
                    listStatus.Add(MessageStatus.Created);

                if (statusRetry)
                    listStatus.Add(MessageStatus.DeliveryRetry);

                if (statusDelivering)
                    listStatus.Add(MessageStatus.Delivering);

                List<int> listType = new List<int>();

                var typeMessage = (type & MessageType.message) == MessageType.message;
                var typeFeedback = (type & MessageType.feedback) == MessageType.feedback;

                if (typeMessage)
                    listType.Add((int)MessageType.message);

                if (typeFeedback)
                    listType.Add((int)MessageType.feedback);

                // Unlike the per-model count, this filter has no model, Empresa or Revenda
                // condition.
                var data = _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine)
                    .Find(x => listStatus.Contains(x.Status) && listType.Contains(x.Type) && (int)x.Direction == direction && x.Attempt < attemps)
                                                        .SortBy(x => x.DateUtc)
                                                        .CountDocumentsAsync();
                return data.Result;
            }
            catch (Exception ex)
            {

                Console.WriteLine($"Erro GetOnlyDataPendingToProcessCount");
                throw ex;
            }
        }
        /// <summary>
        /// Counts pending records for one model across all Empresa and Revenda values, comparing
        /// the model as an int.
        /// </summary>
        public async Task<long> GetDataTypePendingToProcessCount(MessageStatus status, CanonicalModel typeModel, MessageType type, int direction, int attemps, Engine engine)
        {
            try
            {
                List<MessageStatus> listStatus = new List<MessageStatus>();
                var statusCreated = (status & MessageStatus.Created) == MessageStatus.Created;
                var statusRetry = (status & MessageStatus.DeliveryRetry) == MessageStatus.DeliveryRetry;
                var statusDelivering = (status & MessageStatus.Delivering) == MessageStatus.Delivering;

                if (statusCreated)
                    listStatus.Add(MessageStatus.Created);

                if (statusRetry)
                    listStatus.Add(MessageStatus.DeliveryRetry);

                if (statusDelivering)
                    listStatus.Add(MessageStatus.Delivering);

                List<int> listType = new List<int>();

                var typeMessage = (type & MessageType.message) == MessageType.message;
                var typeFeedback = (type & MessageType.feedback) == MessageType.feedback;

                if (typeMessage)
                    listType.Add((int)MessageType.message);

                if (typeFeedback)
                    listType.Add((int)MessageType.feedback);

                var data = _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine)
                    .Find(x => listStatus.Contains(x.Status) && listType.Contains(x.Type) && (int)x.Direction == direction && x.Attempt < attemps && (int)x.Model == (int)typeModel)
                                                        .SortBy(x => x.DateUtc)
                                                        .CountDocumentsAsync();
                return data.Result;
            }
            catch (Exception ex)
            {

                Console.WriteLine($"Erro GetOnlyDataPendingToProcessCount");
                throw ex;
            }
        }
        /// <summary>
        /// Claims records for delivery. It returns true once the update finishes and throws instead
        /// of returning false.
        /// </summary>
        public async Task<bool> MarkToDelivery(IEnumerable<BeltaroIntegration> itens, Engine engine)
        {
            try
            {
                // Only the ids are used. Any entity state in memory is ignored, and the database
                // decides which records change.
                var ids = itens.Select(s => s.Id);
                var update = new UpdateDefinitionBuilder<BeltaroIntegration>().Set(t => (int)t.Status, (int)MessageStatus.Delivering);
                var builder = new FilterDefinitionBuilder<BeltaroIntegration>();
                // Records already in Delivering or any other state are left alone. Only Created or
                // DeliveryRetry records move to Delivering, so running the call twice on the same
                // ids changes nothing the second time.
                var filter = builder.AnyIn("_id", ids) & (builder.Eq("Status", (int)MessageStatus.Created) | builder.Eq("Status", (int)MessageStatus.DeliveryRetry));
                await _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).UpdateManyAsync(filter, update);
            }
            catch (MongoDB.Driver.MongoException ex)
            {
                // Driver errors are wrapped in a plain Exception naming the operation. Other
                // exception types pass through unchanged.
                throw new Exception("MongoDB - MarkToDelivery", ex);
            }
            return true;
        }
        /// <summary>
        /// For each duplicate that has a ReceiptId, copies the ReceiptId of the item in itens with
        /// the same MessageId onto the stored record. It then puts that record back into
        /// DeliveryRetry with both send flags cleared and Attempt set to 0.
        /// </summary>
        public Task AtualizaRegistrosReceiptId(List<BeltaroIntegration> DuplicationItens, List<BeltaroIntegration> itens, Engine engine)
        {
            try
            {
                var po = new System.Threading.Tasks.ParallelOptions();
                // Iterations run on up to one thread per processor. Parallel.For blocks until all
                // of them finish, so the work is done before the completed task is returned.
                po.MaxDegreeOfParallelism = System.Environment.ProcessorCount;
                int QtdAtualizaReceiptId = 0;
                // Duplicates without a ReceiptId are skipped. Only the filtered list drives the
                // loop and the log line.
                var _itensLocal = DuplicationItens.Where(x => x.ReceiptId != null).ToList();
                Console.WriteLine($"Iniciando Atualização de ReceiptId Total de Registro para Atualizar:{(_itensLocal == null || _itensLocal.Count() <= 0 ? 0 : _itensLocal.Count())} - Entity:{(_itensLocal.Count > 0 ? _itensLocal[0].Entity : null)}");
                System.Threading.Tasks.Parallel.For(0, _itensLocal.Count, po, i =>
                {
                    // Pairs the duplicate with the first non-null item in itens that has the same
                    // MessageId. That item supplies the new ReceiptId and the model.
                    var ItemBeltaro = itens.Where(x => x != null && x.MessageId.Equals(_itensLocal[i].MessageId)).FirstOrDefault();
                    var update = new UpdateDefinitionBuilder<BeltaroIntegration>()
                                                            .Set(t => t.ReceiptId, ItemBeltaro.ReceiptId)
                                                            .Set(t => t.Status, MessageStatus.DeliveryRetry)
                                                            .Set(t => t.StatusSendMelbeVio, false)
                                                            .Set(t => t.StatusSendApollo, false)
                                                            .Set(t => t.Attempt, 0);

                    var builder = new FilterDefinitionBuilder<BeltaroIntegration>();
                    var ids = Guid.Parse(_itensLocal[i].Id.ToString());
                    // The record must have the duplicate's id, a ReceiptId different from the new
                    // one, and an Entity equal to the model name exactly as model.ToString()
                    // writes it. Records that already carry the new ReceiptId are not touched
                    // again.
                    var filter = builder.Eq("_id", ids) & builder.Not(builder.Eq("ReceiptId", ItemBeltaro.ReceiptId))
                                                                           & builder.Eq("Entity", ItemBeltaro.Model.ToString());

                    // Checks that a matching record exists before updating it. The update uses the
                    // same filter, so it changes at most the record found by id.
                    var Data = _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).Find(filter).FirstOrDefault();
                    if (Data != null)
                    {
                        // Waits for the update to finish inside the iteration, so every write is
                        // done when Parallel.For returns.
                        _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).UpdateManyAsync(filter, update).Wait();
                        QtdAtualizaReceiptId++;
                    }
                });

            }
            catch (MongoDB.Driver.MongoException ex)
            {
                throw new Exception("MongoDB - AtualizaRegistrosReceiptId", ex);
            }

            return Task.CompletedTask;
        }
        /// <summary>
        /// Sends every record in the collection that is still in Delivering back to DeliveryRetry,
        /// whatever its model, direction or owner, so a later run can claim it again through
        /// MarkToDelivery.
        /// </summary>
        public void MarkToDeliveryRetry(Engine engine)
        {
            try
            {
                var update = new UpdateDefinitionBuilder<BeltaroIntegration>().Set(t => (int)t.Status, (int)MessageStatus.DeliveryRetry);
                var builder = new FilterDefinitionBuilder<BeltaroIntegration>();
                var filter = builder.Eq("Status", (int)MessageStatus.Delivering);
                _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).UpdateMany(filter, update);
            }
            catch (MongoDB.Driver.MongoException ex)
            {
                throw new Exception("MongoDB - MarkToDeliveryRetry", ex);
            }
        }
        /// <summary>
        /// Returns only inbound records whose CorrelationId is in the array. An empty array matches
        /// nothing.
        /// </summary>
        public async Task<IEnumerable<BeltaroIntegration>> GetByCorrelationID(string[] correlationID, Engine engine)
        {
            return (await _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).FindAsync(x => correlationID.Contains(x.CorrelationId)
                                                                                                                       && (int)x.Direction == (int)MessageDirection.Inbound )).ToEnumerable();
        }
        public async Task<IEnumerable<BeltaroIntegration>> GetByMessageID(string[] messageIds, CanonicalModel model, MessageDirection direction, Engine engine)
        {
            try
            {
                // Entity is matched against the lowercased model name. For this lookup, records
                // must store Entity in lowercase.
                return (await _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).FindAsync(x => x.Entity == model.ToString().ToLower()
                                                                                                                            && messageIds.Contains(x.MessageId)
                                                                                                                            && (int)x.Direction == (int)direction)).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fetches records by primary key. Each id string is parsed as a Guid, and a string that is
        /// not a Guid makes Guid.Parse throw a FormatException, which is rethrown.
        /// </summary>
        public async Task<IEnumerable<BeltaroIntegration>> GetByIDs(IEnumerable<string> ID, Engine engine)
        {
            try
            {
                var ids = ID.Select(s => Guid.Parse(s));
                var builder = new FilterDefinitionBuilder<BeltaroIntegration>();
                var filter = builder.AnyIn("_id", ids);
                var result = await _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).FindAsync(filter);
                // Loads all matches into a list before returning, so the cursor is fully read
                // here.
                List<BeltaroIntegration> ret = result.ToList();
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
