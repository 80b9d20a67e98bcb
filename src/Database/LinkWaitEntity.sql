-- The link wait records the charts read: one row per wait of the machine on the one up- or
-- downstream. LinkType: 0 UpStream, 1 DownStream, 2 CurrentLinkWait, 3 PreLinkWait.
CREATE TABLE IF NOT EXISTS `LinkWaitEntity` (
  `CreationTime` DATETIME NOT NULL,
  `CurrentTime` DATETIME NOT NULL,
  `WaitStartTime` DATETIME NOT NULL,
  `WaitEndTime` DATETIME NULL,
  `LinkType` INT NOT NULL
);
