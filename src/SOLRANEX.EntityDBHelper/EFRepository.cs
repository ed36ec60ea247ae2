/*
 * Generic Entity Framework repository over one DbContext and the DbSet of T taken from it at
 * construction. Read methods build a query from the set, add comma-separated eager-load paths,
 * then an optional filter or descending order. They either return that query unexecuted or run it
 * for a first match, with or without change tracking. Insert, Update and Delete only change entry
 * states in the shared context. Nothing reaches the database until Save or SaveAsync is called,
 * and those wrap update and validation failures in SOLRANEXSystemException.
 */
using Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

namespace SOLRANEX.EntityDBHelper
{
    public class EFRepository<T> : IEFRepository<T> where T : class
    {
        /// <summary>
        /// Context property to client.
        /// </summary>
        protected DbContext DbContext { get; set; }

        /// <summary>
        /// Set for T is fetched once in the constructor; every query and add goes through it, so it
        /// shares the context's change tracker.
        /// </summary>
        protected DbSet<T> DbSet { get; set; }

        /// <summary>
        /// Repository constructor.
        /// </summary>
        public EFRepository(DbContext dbContext)
        {
            // Fails fast on null, since every other member dereferences DbContext.
            if (dbContext == null)
                throw new ArgumentNullException("dbContext");

            DbContext = dbContext;
            DbSet = DbContext.Set<T>();
        }

        /// <summary>
        /// Get Query.
        /// </summary>
        public IQueryable<T> GetAll()
        {
            // Returns the tracked set itself, so the query is deferred and any loaded entities are
            // attached to the context.
            return DbSet;
        }

        public IQueryable<T> GetAllAsNoTracking()
        {
            return DbSet.AsNoTracking();
        }

        /// <summary>
        /// Get Query.
        /// </summary>
        public IQueryable<T> GetAll(Expression<Func<T, bool>> filter = null, string includeProperties = "")
        {
            IQueryable<T> query = DbSet.AsQueryable();

            // Splits on commas and drops empty pieces, so "" adds no Include and "A,,B" adds
            // Include("A") then Include("B"). Pieces are not trimmed, so "A, B" passes " B" with
            // its space, and a null includeProperties throws here.
            query = includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Aggregate(query, (current, includeProperty) => current.Include(includeProperty));

            if (filter != null)
            {
                query = query.Where(filter);
            }


            // The query is not executed here; callers can compose it further, and it runs when
            // enumerated.
            return query;
        }

        public IQueryable<T> GetAllAsNoTracking(Expression<Func<T, bool>> filter = null, string includeProperties = "")
        {
            IQueryable<T> query = DbSet.AsQueryable();

            query = includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Aggregate(query, (current, includeProperty) => current.Include(includeProperty));

            if (filter != null)
            {
                query = query.Where(filter);
            }


            // AsNoTracking is applied last, after the includes and the filter, so no returned
            // entity is attached to the context.
            return query.AsNoTracking();
        }

        /// <summary>
        /// Runs the query for one row and returns null when none matches. With order given, rows
        /// are sorted by that long key in descending order before the first is taken: order x =&gt;
        /// x.Id over ids 3, 7 and 5 yields id 7, if it passes the filter.
        /// </summary>
        public async Task<T> GetFirstOrDefaultAsync(Expression<Func<T, bool>> filter = null, string includeProperties = "", Expression<Func<T, long>> order = null)
        {
            IQueryable<T> query = DbSet.AsQueryable();

            query = includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Aggregate(query, (current, includeProperty) => current.Include(includeProperty));

            // Order is applied before the filter. FirstOrDefaultAsync(filter) adds the predicate
            // to the ordered query, so the sort still decides which match comes first.
            if (order != null)
                query = query.OrderByDescending(order);

            if (filter != null)
            {
                return await query.FirstOrDefaultAsync(filter).ConfigureAwait(false);
            }

            // With neither filter nor order, the database decides which row comes first.
            return await query.FirstOrDefaultAsync().ConfigureAwait(false);

        }


        /// <summary>
        /// Synchronous form of GetFirstOrDefaultAsync, with the same include, order and filter
        /// steps.
        /// </summary>
        public T GetFirstOrDefault(Expression<Func<T, bool>> filter = null, string includeProperties = "", Expression<Func<T, long>> order = null)
        {
            IQueryable<T> query = DbSet.AsQueryable();

            query = includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Aggregate(query, (current, includeProperty) => current.Include(includeProperty));

            if (order != null)
                query = query.OrderByDescending(order);

            if (filter != null)
            {
                return query.FirstOrDefault(filter);
            }

            return query.FirstOrDefault();

        }

        /// <summary>
        /// Same steps as GetFirstOrDefaultAsync, but the result is not tracked, so changes to it
        /// are saved only if it is passed to Update.
        /// </summary>
        public async Task<T> GetFirstOrDefaultAsNoTrackingAsync(Expression<Func<T, bool>> filter = null, string includeProperties = "", Expression<Func<T, long>> order = null)
        {
            IQueryable<T> query = DbSet.AsQueryable();

            query = includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Aggregate(query, (current, includeProperty) => current.Include(includeProperty));

            if (order != null)
                query = query.OrderByDescending(order);

            if (filter != null)
            {
                return await query.AsNoTracking().FirstOrDefaultAsync(filter).ConfigureAwait(false);
            }

            return await query.AsNoTracking().FirstOrDefaultAsync().ConfigureAwait(false);

        }

        /// <summary>
        /// Synchronous form of GetFirstOrDefaultAsNoTrackingAsync; the returned entity is likewise
        /// untracked.
        /// </summary>
        public T GetFirstOrDefaultAsNoTracking(Expression<Func<T, bool>> filter = null, string includeProperties = "", Expression<Func<T, long>> order = null)
        {
            IQueryable<T> query = DbSet.AsQueryable();

            query = includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Aggregate(query, (current, includeProperty) => current.Include(includeProperty));

            if (order != null)
                query = query.OrderByDescending(order);

            if (filter != null)
            {
                return query.AsNoTracking().FirstOrDefault(filter);
            }

            return query.AsNoTracking().FirstOrDefault();

        }

        /// <summary>
        /// Find checks entities the context already tracks before querying, and returns null when
        /// no row has that key.
        /// </summary>
        public T GetById(object id)
        {
            return DbSet.Find(id);
        }

        public async Task<T> GetByIdAsync(object id)
        {
            return await DbSet.FindAsync(id).ConfigureAwait(false);
        }

        public void Insert(T obj)
        {
            // Entry on an object the context does not know gives a Detached entry, which is what
            // the check below uses to pick Add for new objects.
            var st = DbContext.Entry(obj);

            // An entity already tracked in any state is switched to Added, so it is inserted on
            // the next save.
            if (st.State != EntityState.Detached)
                st.State = EntityState.Added;
            else
                DbSet.Add(obj);
        }

        /// <summary>
        /// Applies the Insert rule to each item in turn; an empty list does nothing.
        /// </summary>
        public void InsertRange(ICollection<T> list)
        {
            foreach (var e in list)
            {
                var st = DbContext.Entry(e);

                if (st.State != EntityState.Detached)
                    st.State = EntityState.Added;
                else
                    DbSet.Add(e);
            }
        }

        public void Update(T obj)
        {
            // A null object is ignored without error.
            if (obj != null)
            {
                var Ent = DbContext.Entry(obj);

                // Attaches first so the entry joins the context, then Modified marks every scalar
                // property as changed, so the save writes all columns, not just the altered ones.
                if (Ent.State == EntityState.Detached)
                    DbSet.Attach(obj);

                Ent.State = EntityState.Modified;
            }
        }

        /// <summary>
        /// Same attach-then-modify steps as Update for each item; null items are not skipped here.
        /// </summary>
        public void UpdateRange(ICollection<T> list)
        {
            foreach (var e in list)
            {
                var Ent = DbContext.Entry(e);

                if (Ent.State == EntityState.Detached)
                    DbSet.Attach(e);

                Ent.State = EntityState.Modified;
            }
        }

        /// <summary>
        /// Loads the entity by key first, so each delete costs a lookup before its entry is marked
        /// Deleted for the next save.
        /// </summary>
        public void Delete(object id)
        {
            T existing = DbSet.Find(id);
            var st = DbContext.Entry(existing);

            if (st.State != EntityState.Deleted)
                st.State = EntityState.Deleted;
            else
            {
                DbSet.Attach(existing);
                DbSet.Remove(existing);
            }
        }

        /// <summary>
        /// Commits every pending change in the shared context, not only the changes made through
        /// this repository for T.
        /// </summary>
        public async Task SaveAsync()
        {
            try
            {
                await DbContext.SaveChangesAsync().ConfigureAwait(false);
            }
            catch (DbUpdateException ex)
            {
                // Update failures keep the original exception as the inner exception.
                throw new SOLRANEXSystemException(ex.Message, ex);
            }
            catch (DbEntityValidationException e)
            {
                // Flattens validation failures into one message: a header line for each invalid
                // entity, such as Entity of type "Merchant" in state "Added", followed by one "-
                // Property" line for each error.
                var errors = new StringBuilder();
                foreach (var eve in e.EntityValidationErrors)
                {
                    errors.AppendFormat("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    errors.AppendLine();
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errors.AppendFormat("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                        errors.AppendLine();
                    }
                }

                // Only the built text is passed on here; the validation exception is not attached
                // as the inner exception.
                throw new SOLRANEXSystemException(errors.ToString());
            }
        }

        /// <summary>
        /// Synchronous form of SaveAsync, with the same exception wrapping.
        /// </summary>
        public void Save()
        {
            try
            {
                DbContext.SaveChanges();
            }
            catch (DbUpdateException ex)
            {
                throw new SOLRANEXSystemException(ex.Message, ex);
            }
            catch (DbEntityValidationException e)
            {
                var errors = new StringBuilder();
                foreach (var eve in e.EntityValidationErrors)
                {
                    errors.AppendFormat("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    errors.AppendLine();
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errors.AppendFormat("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                        errors.AppendLine();
                    }
                }

                throw new SOLRANEXSystemException(errors.ToString());
            }
        }
    }
}
