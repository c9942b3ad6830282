create table if not exists mycn_mailbox (key_mai integer);
